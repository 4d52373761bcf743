/*
 * A text view used as a toggle button: setting IsSelected swaps its background tint and text color
 * between the black and white color resources, then stores the value. No style is applied until
 * IsSelected is first set.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;

namespace Postcard.Mobile.Client.Sydatia.Android.App.CustomView.CustomFont.Components;

public class TextButton : TextView
{
    public TextButton(Context context) : base(context)
    {
    }
    
    protected TextButton(nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
    {

    }

    private bool _isSelected { get; set; }
    
    /// <summary>
    /// The selection state of the view
    /// </summary>
    public bool IsSelected
    {
        get => _isSelected;
        // The style is applied before the field is written, and the stored value comes from
        // ToggleSelectedStyle's return.
        set => _isSelected = ToggleSelectedStyle(value);
    }
    
    /// <summary>
    /// Subclasses may override this to restyle; whatever they return becomes the stored IsSelected
    /// value.
    /// </summary>
    protected virtual bool ToggleSelectedStyle(bool isSelected)
    {
        if (isSelected)
        {
            BackgroundTintList = ContextCompat.GetColorStateList(Context, Resource.Color.PitchBlackColor);
            SetTextColor(ContextCompat.GetColorStateList(Context, Resource.Color.WhiteColor));
        }
        else
        {
            BackgroundTintList = ContextCompat.GetColorStateList(Context, Resource.Color.WhiteColor);
            SetTextColor(ContextCompat.GetColorStateList(Context, Resource.Color.PitchBlackColor));
        }

        return isSelected;
    }
}
