/*
 * Converts a Color, or a nullable one, to and from a JSON string of its ARGB value in hex.
 */
using System;
using System.Drawing;
using System.Globalization;
using Newtonsoft.Json;

namespace Quaritro.Image.Transformations.Transformers
{
    /// <summary>
    /// Writes a <see cref="Color"/> (or a nullable one) as its ARGB value in hex, "#AARRGGBB".
    /// </summary>
    public class ColorConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType) => objectType == typeof(Color) || objectType == typeof(Color?);

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // X8 pads to eight hex digits, so opaque red, ARGB 0xFFFF0000, is written "#FFFF0000".
            writer.WriteValue($"#{((Color)value).ToArgb():X8}");
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                // A JSON null reads back as null.
                return null;
            }

            // The leading # is optional. Hex parsing gives the two's complement value, so
            // "FFFF0000" reads back as the same negative ARGB int. A six-digit "#FF0000" parses to
            // 0x00FF0000, which has alpha 0.
            var hex = ((string)reader.Value).TrimStart('#');
            return Color.FromArgb(int.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture));
        }
    }
}
