/*
 * Defines the shared layout for custom-font menu option tiles: an icon centered at the top and a
 * full-width title label below it. The Context constructor generates an Id, asks the subclass for
 * the icon and builds the title, letting the subclass set its text. It then constrains both
 * children against that Id and adds them. Subclasses supply only CreateIcon and SetTitle.
 */
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using Postcard.Mobile.Client.Sydatia.Android.Helpers;
using Postcard.Mobile.Client.Sydatia.Android.Helpers.TextViews;

namespace Postcard.Mobile.Client.Sydatia.Android.App.CustomView.CustomFont.Components.OptionsButton;

public abstract class OptionFontButtonBase : ConstraintLayout
{
    /// <summary>
    /// The setter is public, but assigning a new value after construction does not replace the
    /// child already added to the layout.
    /// </summary>
    public TextButton IconComponent { get; set; }

    private TextView TitleTextView { get; set; }

    /// <summary>
    /// Calls the abstract CreateIcon and SetTitle before the derived constructor body has run, so
    /// overrides must not depend on state set there.
    /// </summary>
    protected OptionFontButtonBase(global::Android.Content.Context context) : base(context)
    {
        InitializeView();
    }

    /// <summary>
    /// Wraps an existing Java peer without building children, so IconComponent and TitleTextView
    /// stay null here.
    /// </summary>
    protected OptionFontButtonBase(nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
    {

    }

    private void InitializeView()
    {
        Id = View.GenerateViewId();
        IconComponent = CreateIcon();
        TitleTextView = CreateTitleView();
        SetUpConstraints();

        AddView(IconComponent);
        AddView(TitleTextView);
    }

    private void SetUpConstraints()
    {
        // The cast assumes CreateIcon assigned ConstraintLayout.LayoutParams. Any other type, or
        // none, makes this method fail.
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

    /// <summary>
    /// Must return a view with ConstraintLayout.LayoutParams already set, because SetUpConstraints
    /// edits those params rather than creating new ones.
    /// </summary>
    protected abstract TextButton CreateIcon()
    ;

    protected abstract void SetTitle(TextView textView);

    private TextView CreateTitleView()
    {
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

      // SetTitle runs after appearance and gravity are applied, so an override only needs to set
      // the text.
      SetTitle(textView);

        return textView;
    }
}
