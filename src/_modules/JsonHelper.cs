/*
 * Wraps Newtonsoft.Json with a shared StringEnumConverter, so enums are written and read as their
 * names instead of numbers.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace JalriRen._modules
{
    internal static class JsonHelper
    {
        private static readonly JsonConverter[] _converters;

        static JsonHelper()
        {
            _converters = new JsonConverter[]
            {
                new StringEnumConverter(),
            };
        }

        /// <summary>
        /// Copies through a JSON round trip, so the clone holds only what serialization writes and
        /// then reads back.
        /// </summary>
        public static T CloneObject<T>(T source)
        {
            return Deserialize<T>(Serialize(source));
        }

        public static string Serialize(object source, bool isIndented = false)
        {
            JsonSerializerSettings settings = new JsonSerializerSettings();
            settings.Converters = _converters;
            settings.Formatting = isIndented ? Formatting.Indented : Formatting.None;

            return JsonConvert.SerializeObject(source, settings);
        }

        public static T Deserialize<T>(string value)
        {
            // Uses the same converters, so enum names written by Serialize parse back.
            return JsonConvert.DeserializeObject<T>(value, _converters);
        }
    }
}
