using System;
using System.Drawing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace JalriRen.Services.Single.JSON {

    internal static class JsonSizeHelper {

        public static JsonConverter JsonSizeConverter { get; } = new SizeConverter();

        /// <summary>
        /// Writes a Size as {"Width":w,"Height":h} and reads it back from the same form.
        /// </summary>
        private sealed class SizeConverter : JsonConverter {

            public override bool CanConvert(Type objectType) => objectType == typeof(Size);

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
                var size = (Size)value;
                new JObject { ["Width"] = size.Width, ["Height"] = size.Height }.WriteTo(writer);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
                JObject size = JObject.Load(reader);
                return new Size((int)size["Width"], (int)size["Height"]);
            }
        }
    }
}
