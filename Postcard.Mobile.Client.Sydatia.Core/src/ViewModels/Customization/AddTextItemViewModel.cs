/*
 * Holds the three colors of one palette swatch (its color, background and border), given either as
 * Color values or as packed 0xRRGGBB integers that the second constructor unpacks.
 */
using System.Drawing;
using System.Reactive;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Customization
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

        public AddTextItemViewModel(int hexColor, int hexBackgroundColor, int hexBorderColor) :
            this(GetRgb(hexColor), GetRgb(hexBackgroundColor), GetRgb(hexBorderColor))
        {
        }

        /// <summary>
        /// Masks each channel out of the low 24 bits and drops any higher bits; alpha is fully
        /// opaque. For example, 0x123456 gives red 0x12 = 18, green 0x34 = 52 and blue 0x56 = 86.
        /// </summary>
        private static Color GetRgb(int hexColor)
        {
            var red = (hexColor & 0xFF0000) >> 0x10;
            var green = (hexColor & 0xFF00) >> 8;
            var blue = hexColor & 0xFF;
            return Color.FromArgb(red, green, blue);
        }
    }
}
