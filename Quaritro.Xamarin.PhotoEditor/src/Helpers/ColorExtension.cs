/*
 * Converts Android colors to and from hex strings. ToHex writes only red, green and blue as two
 * uppercase hex digits each, dropping alpha. ToColor adds a missing leading '#', checks the length
 * and leaves the actual parsing to Color.ParseColor.
 */
using System;
using Android.Graphics;

namespace Quaritro.Xamarin.PhotoEditor.Helpers
{
    public static class ColorExtension
    {
        public static string ToHex(this Color c) => $"#{c.R:X2}{c.G:X2}{c.B:X2}";

        public static Color ToColor(this string hexColor)
        {
            if (string.IsNullOrWhiteSpace(hexColor))
            {
                throw new ArgumentException("Invalid color string.", nameof(hexColor));
            }
            if (!hexColor.StartsWith("#", StringComparison.Ordinal))
            {
                hexColor = hexColor.Insert(0, "#");
            }
            // Lengths include the '#'. Example: "ff0000" becomes "#ff0000", which has length 7 and
            // passes; "#fff00" has length 6 and throws FormatException.
            if (hexColor.Length != 7 && hexColor.Length != 9)
            {
                throw new FormatException($"The {hexColor} string is not a recognized HexColor format.");
            }

            return Color.ParseColor(hexColor);
        }
    }
}
