/*
 * Declares JSON conversion of typed values to and from byte arrays, files and named embedded
 * resources.
 */
namespace JalriRen.Services.Single.JSON {
    internal interface IJsonSerializeService {
        byte[] Serialize<T>(T value);

        T Deserialize<T>(byte[] bytes);

        void SerializeToFile<T>(string path, T value);

        T DeserializeFile<T>(string path);

        T DeserializeEmbeddedResource<T>(string name);
    }
}
