/*
 * Converts colours between hex text, System.Drawing.Color and 24-bit RGB integers.
 */
using System.Drawing;
using System.Globalization;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.Verso.Customization.Helpers
{
    public static class FontColorExtensions
    {
        /// <summary>
        /// Skips the first character and parses the rest as hex, so "#123456" gives 1193046. Text
        /// that cannot be parsed yields 0, and an empty string throws on the range.
        /// </summary>
        public static int ToInt(this string colorString)
        {
            var currentColorString = colorString;
            
            _ = int.TryParse(
                currentColorString[1..],
                NumberStyles.HexNumber,
                CultureInfo.InvariantCulture,
                out var colorInt);

            return colorInt;
        }

        public static Color ToColor(this uint colorHex)
        {
            return Color.FromArgb((int)colorHex);
        }

        public static int ToInt(this Color color)
        {
            // Alpha is dropped: R=0x12, G=0x34, B=0x56 give 0x123456.
            return color.R << 16 | color.G << 8 | color.B;
        }

        public static string ToHexString(this int colorHex,
            bool removeAlphaChannel = false)
        {
            // The X6 format pads to at least six digits, so 255 becomes "#0000FF".
            var value = removeAlphaChannel ? (int)((uint)colorHex).RemoveAlphaChannel() : colorHex;
            return "#" + value.ToString("X6");
        }

        private static uint RemoveAlphaChannel(this uint color)
        {
            return color & 0xFFFFFF;
        }
    }
}
