/*
 * Converts a RectangleF, or a nullable one, to and from a JSON object with X, Y, Width and Height
 * properties.
 */
using System;
using System.Drawing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Quaritro.Image.Transformations.Transformers
{
    /// <summary>
    /// Writes a <see cref="RectangleF"/> (or a nullable one) as {"X","Y","Width","Height"}.
    /// </summary>
    public class RectangleFJsonConverter : JsonConverter
    {
        /// <summary>
        /// The nullable type is accepted so that RectangleF? members also go through this
        /// converter.
        /// </summary>
        public override bool CanConvert(Type objectType) => objectType == typeof(RectangleF) || objectType == typeof(RectangleF?);

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var rectangle = (RectangleF)value;
            new JObject
            {
                // Size is written as Width and Height, not Right and Bottom. A rectangle at (10,
                // 20) sized 30 by 40 writes X 10, Y 20, Width 30 and Height 40.
                ["X"] = rectangle.X,
                ["Y"] = rectangle.Y,
                ["Width"] = rectangle.Width,
                ["Height"] = rectangle.Height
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
            // The four values go straight to the constructor in the order they were written.
            return new RectangleF(json.Value<float>("X"), json.Value<float>("Y"), json.Value<float>("Width"), json.Value<float>("Height"));
        }
    }
}
