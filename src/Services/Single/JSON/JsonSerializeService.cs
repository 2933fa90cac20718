/*
 * Converts objects to and from gzip-compressed UTF-8 JSON, held in memory, in files or in
 * resources embedded in the entry assembly. Every method builds the same chain of streams: a JSON
 * writer or reader, over a UTF-8 text stream, over a GZip stream, over the byte, file or resource
 * stream. All of them share one serializer set up in the constructor. Output from Serialize or
 * SerializeToFile is the format that all three Deserialize methods expect.
 */
using ICSharpCode.SharpZipLib.GZip;
using Newtonsoft.Json;
using System.IO;
using System.Reflection;
using System.Text;

namespace JalriRen.Services.Single.JSON {

    internal sealed class JsonSerializeService : IJsonSerializeService {

        private readonly JsonSerializer _jsonSerializer;

        public JsonSerializeService() {
            _jsonSerializer = new JsonSerializer();
            // The converter is registered once here, so every serialize and deserialize call
            // handles its types the same way.
            _jsonSerializer.Converters.Add(JsonSizeHelper.JsonSizeConverter);
        }

        public byte[] Serialize<T>(T value) {
            using (MemoryStream ms = new MemoryStream()) {
                using (GZipOutputStream zip = new GZipOutputStream(ms)) {
                    using (StreamWriter sw = new StreamWriter(zip, Encoding.UTF8)) {
                        using (JsonTextWriter writer = new JsonTextWriter(sw)) {
                            _jsonSerializer.Serialize(writer, value);
                        }
                    }
                }
                // ToArray runs only after the inner usings have closed, so the text writer has
                // flushed and the GZip trailer is written; reading earlier would give truncated
                // data. MemoryStream.ToArray still returns the bytes after the stream has been
                // closed.
                return ms.ToArray();
            }
        }

        public T Deserialize<T>(byte[] bytes) {
            // The bytes must be a complete gzip stream, such as Serialize produces; plain
            // uncompressed JSON fails when the GZip header is read.
            using (MemoryStream ms = new MemoryStream(bytes)) {
                using (GZipInputStream zip = new GZipInputStream(ms)) {
                    using (StreamReader sr = new StreamReader(zip, Encoding.UTF8)) {
                        using (JsonTextReader reader = new JsonTextReader(sr)) {
                            return _jsonSerializer.Deserialize<T>(reader);
                        }
                    }
                }
            }
        }

        public void SerializeToFile<T>(string path, T value) {
            // File.Create replaces any existing file at the path, so an earlier save is
            // overwritten rather than appended to.
            using (FileStream fs = File.Create(path)) {
                using (GZipOutputStream zip = new GZipOutputStream(fs)) {
                    using (StreamWriter sw = new StreamWriter(zip, Encoding.UTF8)) {
                        using (JsonTextWriter writer = new JsonTextWriter(sw)) {
                            _jsonSerializer.Serialize(writer, value);
                        }
                    }
                }
            }
        }

        public T DeserializeFile<T>(string path) {
            using (FileStream fs = File.OpenRead(path)) {
                using (GZipInputStream zip = new GZipInputStream(fs)) {
                    using (StreamReader sr = new StreamReader(zip, Encoding.UTF8)) {
                        using (JsonTextReader reader = new JsonTextReader(sr)) {
                            return _jsonSerializer.Deserialize<T>(reader);
                        }
                    }
                }
            }
        }

        public T DeserializeEmbeddedResource<T>(string name) {
            // The resource is looked up in the entry assembly, not this one.
            // GetManifestResourceStream returns null when no resource has that name. The resource
            // must be gzip-compressed JSON.
            using (Stream fs = Assembly.GetEntryAssembly().GetManifestResourceStream(name)) {
                using (GZipInputStream zip = new GZipInputStream(fs)) {
                    using (StreamReader sr = new StreamReader(zip, Encoding.UTF8)) {
                        using (JsonTextReader reader = new JsonTextReader(sr)) {
                            return _jsonSerializer.Deserialize<T>(reader);
                        }
                    }
                }
            }
        }
    }
}
