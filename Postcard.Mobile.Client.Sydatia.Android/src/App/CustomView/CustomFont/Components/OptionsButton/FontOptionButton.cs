/*
 * Supplies the font-family option for the custom-font menu. OptionFontButtonBase lays out the tile
 * and calls back here for the icon and the title text. The icon is a non-clickable text button
 * that shows the sample glyphs "Aa".
 */
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using Postcard.Mobile.Client.Sydatia.Android.Helpers;
using Postcard.Mobile.Client.Sydatia.Android.Helpers.TextViews;

namespace Postcard.Mobile.Client.Sydatia.Android.App.CustomView.CustomFont.Components.OptionsButton;

    public class FontOptionButton : OptionFontButtonBase
    {
        public FontOptionButton(global::Android.Content.Context context) : base(context)
        {
        }

        public FontOptionButton(nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Called from the base constructor before this class's constructor body runs, so it may
        /// rely only on Context and Resources. The 24 dp value sets both width and height, and 42
        /// dp goes to each side margin, giving 108 dp across.
        /// </summary>
        protected override TextButton CreateIcon()
        {

        var textButton = StylizedTextButtonHelper.GetFontMenuTextButton(Context);
        textButton.Clickable = false;
        var iconHeightPixelValue = DisplayMetricsHelper.CalculateDpPixels(Resources.DisplayMetrics, 24);
        var iconWidthpixelValue = DisplayMetricsHelper.CalculateDpPixels(Resources.DisplayMetrics, 42);
        ConstraintLayout.LayoutParams color_imageLayoutParams = new ConstraintLayout.LayoutParams(iconHeightPixelValue, iconHeightPixelValue);
        var colorMarginSpacing = DisplayMetricsHelper.CalculateDpPixels(Resources.DisplayMetrics, 4);
        color_imageLayoutParams.SetMargins(iconWidthpixelValue, colorMarginSpacing, iconWidthpixelValue, colorMarginSpacing);

        textButton.LayoutParameters = color_imageLayoutParams;
        textButton.Text = "Aa";

        return textButton;
    }

    /// <summary>
    /// Called once during base construction, on the title view the base has already styled.
    /// </summary>
    protected override void SetTitle(TextView textView)
    {
        textView.Text = L.custom_font_menu_font_family_title;
    }
}
