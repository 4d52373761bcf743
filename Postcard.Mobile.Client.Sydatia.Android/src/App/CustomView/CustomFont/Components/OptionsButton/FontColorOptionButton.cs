/*
 * Builds a small option tile for the custom-font menu that shows a color swatch above a centered
 * title label. Building it from a Context creates both children, sizes them in dp and sets
 * ConstraintLayout constraints against this view's generated Id. It then attaches both children to
 * the tile. The layout repeats that of OptionFontButtonBase, but the icon is a ColorButtonPicker
 * rather than a TextButton, so this class derives from ConstraintLayout directly.
 */
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using Postcard.Mobile.Client.Sydatia.Android.Helpers;
using Postcard.Mobile.Client.Sydatia.Android.Helpers.TextViews;

namespace Postcard.Mobile.Client.Sydatia.Android.App.CustomView.CustomFont.Components.OptionsButton;

    public class FontColorOptionButton : ConstraintLayout
    {
        /// <summary>
        /// Only this constructor builds the icon and the title.
        /// </summary>
        public FontColorOptionButton(global::Android.Content.Context context) : base(context)
        {
            InitializeView();
        }

        /// <summary>
        /// Used when the runtime wraps an existing Java peer; it creates no children, so
        /// IconComponent and TitleTextView stay null on such an instance.
        /// </summary>
        public FontColorOptionButton(nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public ColorButtonPicker IconComponent { get; set; }

    private TextView TitleTextView { get; set; }

    /// <summary>
    /// Id must be assigned before SetUpConstraints, because the children's constraints point at it.
    /// Constraints go onto the params objects before AddView, so each child is added already
    /// constrained.
    /// </summary>
    private void InitializeView()
    {
        Id = View.GenerateViewId();
        IconComponent = CreateIcon();
        TitleTextView = CreateTitleView();
        SetUpConstraints();

        AddView(IconComponent);
        AddView(TitleTextView);
    }

    /// <summary>
    /// The icon is pinned to the top and centered horizontally. The title is stretched between both
    /// sides, placed below the icon and tied to the bottom edge.
    /// </summary>
    private void SetUpConstraints()
    {
        var iconLayoutParams = (ConstraintLayout.LayoutParams)IconComponent.LayoutParameters!;
        iconLayoutParams.TopToTop = Id;
        iconLayoutParams.LeftToLeft = Id;
        iconLayoutParams.RightToRight = Id;

        var titleLayoutParams = (ConstraintLayout.LayoutParams)TitleTextView.LayoutParameters!;
        titleLayoutParams.LeftToLeft = Id;
        titleLayoutParams.RightToRight = Id;
        titleLayoutParams.BottomToBottom = Id;
        titleLayoutParams.TopToBottom = IconComponent.Id;
    }

    private TextView CreateTitleView()
    {
        // A fixed 16 dp line height with 4 dp above and below gives the label a 24 dp band across
        // the full width.
        var textHeight = DisplayMetricsHelper.CalculateDpPixels(Resources.DisplayMetrics, 16);
        ConstraintLayout.LayoutParams titleLayoutParams = new ConstraintLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, textHeight);
        var spacingPixelValue = DisplayMetricsHelper.CalculateDpPixels(Resources.DisplayMetrics, 4);
        titleLayoutParams.SetMargins(0, spacingPixelValue, 0, spacingPixelValue);

        var textView = new TextView(Context)
        {
            Id = View.GenerateViewId(),
            LayoutParameters = titleLayoutParams
        };
        textView.SetTextAppearance(Resource.Style.TextView_OptionFontTitle);
        textView.Gravity = GravityFlags.Center;

        SetTitle(textView);

        return textView;

    }

    private ColorButtonPicker CreateIcon()
    {
        var textButton = StylizedTextButtonHelper.GetColorTextButton(Context);
        // The swatch is not clickable itself; it only shows the color.
        textButton.Clickable = false;
        var colorHeightPixelValue = DisplayMetricsHelper.CalculateDpPixels(Resources.DisplayMetrics, 24);
        var colorWidthPixelValue = DisplayMetricsHelper.CalculateDpPixels(Resources.DisplayMetrics, 42);
        // Both sides of the swatch use the 24 dp value, which makes it square. The 42 dp value
        // becomes its left and right margins, so the icon spans 24 + 42 + 42 = 108 dp
        // horizontally.
        ConstraintLayout.LayoutParams color_imageLayoutParams = new ConstraintLayout.LayoutParams(colorHeightPixelValue, colorHeightPixelValue);
        var colorMarginSpacing = DisplayMetricsHelper.CalculateDpPixels(Resources.DisplayMetrics, 4);
        color_imageLayoutParams.SetMargins(colorWidthPixelValue, colorMarginSpacing, colorWidthPixelValue, colorMarginSpacing);
        textButton.LayoutParameters = color_imageLayoutParams;

        return textButton;
    }

    private void SetTitle(TextView textView)
    {
        // The title text is set once, during construction, and nothing here changes it later.
        textView.Text = L.custom_font_menu_font_color_title;
    }
}
