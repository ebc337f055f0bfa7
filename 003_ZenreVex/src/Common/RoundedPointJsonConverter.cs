using System;
using System.Windows;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Common
{
    /// <summary>Writes a Point as {"X":..,"Y":..} with both coordinates rounded to the given number of decimals.</summary>
    public class RoundedPointJsonConverter : JsonConverter
    {
        private readonly int _digits;

        public RoundedPointJsonConverter(int digits)
        {
            _digits = digits;
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(Point) || objectType == typeof(Point?);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }

            var point = (Point)value;
            writer.WriteStartObject();
            writer.WritePropertyName("X");
            writer.WriteValue(Math.Round(point.X, _digits));
            writer.WritePropertyName("Y");
            writer.WriteValue(Math.Round(point.Y, _digits));
            writer.WriteEndObject();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return objectType == typeof(Point) ? default(Point) : (object)null;

            JObject obj = JObject.Load(reader);
            return new Point((double)obj["X"], (double)obj["Y"]);
        }
    }
}
