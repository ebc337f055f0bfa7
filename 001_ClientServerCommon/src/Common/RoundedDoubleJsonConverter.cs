using System;
using Newtonsoft.Json;

namespace Common
{
    /// <summary>Writes a double rounded to the given number of decimals.</summary>
    public class RoundedDoubleJsonConverter : JsonConverter
    {
        private readonly int _digits;

        public RoundedDoubleJsonConverter(int digits)
        {
            _digits = digits;
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(double) || objectType == typeof(double?);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
                writer.WriteNull();
            else
                writer.WriteValue(Math.Round((double)value, _digits));
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;

            return Convert.ToDouble(reader.Value, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
