/*
 * Converts a PointF, or a nullable one, to and from a JSON object with X and Y properties.
 */
using System;
using System.Drawing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Quaritro.Image.Transformations.Transformers
{
    /// <summary>
    /// Writes a <see cref="PointF"/> (or a nullable one) as {"X","Y"}.
    /// </summary>
    public class PointFJsonConverter : JsonConverter
    {
        /// <summary>
        /// The nullable type is accepted so that PointF? members also go through this converter.
        /// </summary>
        public override bool CanConvert(Type objectType) => objectType == typeof(PointF) || objectType == typeof(PointF?);

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var point = (PointF)value;
            new JObject
            {
                // The names are written exactly as X and Y, whatever naming settings the
                // serializer has. A point (1.5, 2.5) gives X 1.5 and Y 2.5.
                ["X"] = point.X,
                ["Y"] = point.Y
            }.WriteTo(writer);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                // A JSON null reads back as null.
                return null;
            }

            // Loads the whole object, so property order does not matter.
            var json = JObject.Load(reader);
            return new PointF(json.Value<float>("X"), json.Value<float>("Y"));
        }
    }
}
