/*
 * Holds one colour choice for added text as three System.Drawing colours: text, background and
 * border. The int constructor unpacks each packed 0xRRGGBB value through GetRgb and then chains to
 * the Color constructor.
 */
using System.Drawing;
using Postcard.Mobile.Client.Core.Models;

namespace Postcard.Mobile.Client.Core.ViewModels.Customization
{
    public class AddTextItemViewModel : BaseRxViewModel
    {
        public Color Color { get; }

        public Color BackgroundColor { get; }

        public Color BorderColor { get; }

        public AddTextItemViewModel(Color color, Color backgroundColor, Color borderColor)
        {
            Color = color;
            BackgroundColor = backgroundColor;
            BorderColor = borderColor;
        }

        public AddTextItemViewModel(int hexColor, int hexBackgroundColor, int hexBorderColor)
            : this(
                  GetRgb(hexColor),
                  GetRgb(hexBackgroundColor),
                  GetRgb(hexBorderColor)
                  )
        {

        }

        /// <summary>
        /// Masks out each 8-bit channel and shifts it down. For example, 0x336699 gives r=0x33
        /// (51), g=0x66 (102) and b=0x99 (153). Bits above the low 24 are dropped, and the
        /// three-argument FromArgb makes the colour fully opaque.
        /// </summary>
        static Color GetRgb(int hexColor)
        {
            var r = (hexColor & 0xFF0000) >> 0x10;
            var g = (hexColor & 0xFF00) >> 8;
            var b = hexColor & 0xFF;
            return Color.FromArgb(r, g, b);
        }
    }
}
