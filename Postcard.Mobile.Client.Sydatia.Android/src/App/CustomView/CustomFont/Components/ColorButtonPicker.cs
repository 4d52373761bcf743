/*
 * A selectable color swatch: the context constructor inflates a layout holding a small swatch, a
 * large swatch and a selection marker, and caches the three image views. SetColorToBackgrounds
 * tints both swatches with the same color, and setting IsSelected shows or hides the marker and
 * the large swatch together before the value is stored.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace Postcard.Mobile.Client.Sydatia.Android.App.CustomView.CustomFont.Components;

public class ColorButtonPicker : RelativeLayout
{
    public ColorButtonPicker(Context context) : base(context)
    {           
        InitView();
    }
    
    /// <summary>
    /// This constructor does not call InitView, so the cached views stay unset and
    /// SetColorToBackgrounds throws until they are assigned.
    /// </summary>
    protected ColorButtonPicker(nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    private bool _isSelected { get; set; }
    private ImageView ColorDisplayView { get; set; }
    private ImageView LargeColorDisplayView { get; set; }
    private ImageView SelectView { get; set; }
    
    /// <summary>
    /// The selection state of the view
    /// </summary>
    public bool IsSelected
    {
        get => _isSelected;
        // The visibility change is applied first, and the stored value is whatever
        // ToggleSelectedStyle returns, which is always its input.
        set => _isSelected = ToggleSelectedStyle(value);
    }

    public void SetColorToBackgrounds(Color color)
    {
        if(ColorDisplayView == null || LargeColorDisplayView == null)
        {
            throw new NullReferenceException("ColorDisplayView or LargeColorDisplayView can't be null.");
        }
        // The color is tinted onto the background drawable as its packed ARGB int, so the layout
        // must give both image views a background.
        ColorDisplayView.Background!.SetTint((int)color);
        LargeColorDisplayView.Background!.SetTint((int)color);
    }

    private void InitView()
    {
        // Passing this as the root attaches the inflated children directly to this layout, which
        // is why FindViewById below can find them.
        Inflate(Context, Resource.Layout.view_color_button_picker, this);
        ColorDisplayView = FindViewById<ImageView>(Resource.Id.colorDisplayView)!;
        LargeColorDisplayView = FindViewById<ImageView>(Resource.Id.largeColorDisplayView)!;
        SelectView = FindViewById<ImageView>(Resource.Id.selectView)!;
    }

    private bool ToggleSelectedStyle(bool isSelected)
    {
        if (isSelected)
        {
            SelectView!.Visibility = ViewStates.Visible;
            LargeColorDisplayView!.Visibility = ViewStates.Visible;  
        }
        else
        {
            // Invisible keeps the marker and large swatch in the layout, so the picker's size does
            // not change when it is deselected.
            SelectView!.Visibility = ViewStates.Invisible;
            LargeColorDisplayView!.Visibility = ViewStates.Invisible;
        }

        return isSelected;
    }
}
