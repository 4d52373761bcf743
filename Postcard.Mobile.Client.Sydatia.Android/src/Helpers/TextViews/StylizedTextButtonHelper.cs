/*
 * Creates menu buttons in code, each with a freshly generated view id. The TextButton factories
 * wrap the context in a ContextThemeWrapper with a given style, so the button takes its look from
 * that style, while the ColorButtonPicker uses the plain context.
 */
using Android.Content;
using Android.Views;
using AndroidX.AppCompat.View;
using Postcard.Mobile.Client.Sydatia.Android.App.CustomView.CustomFont.Components;

namespace Postcard.Mobile.Client.Sydatia.Android.Helpers.TextViews;

public static class StylizedTextButtonHelper
{
    public static TextButton GetFontSizeTextButton(Context context)
    {
        // The ContextThemeWrapper must be applied when the button is constructed, because the view
        // reads its styled attributes from the context at that point.
        return new(new ContextThemeWrapper(context, Resource.Style.FontSizeMenuButton))
        {
            Id = View.GenerateViewId()
        };
    }

    public static ColorButtonPicker GetColorTextButton(Context context)
    {
        return new(context)
        {
            Id = View.GenerateViewId()
        };
    }

    public static TextButton GetFontSizeMenuTextButton(Context context)
    {
        return new(new ContextThemeWrapper(context, Resource.Style.FontSizeMenuTextButton))
        {
            Id = View.GenerateViewId()
        };
    }

    public static TextButton GetFontMenuTextButton(Context context)
    {
        return new(new ContextThemeWrapper(context, Resource.Style.FontMenuTextButton))
        {
            Id = View.GenerateViewId()
        };
    }

    public static TextButton GetColorTextButtonMenu(Context context)
    {
        return new(new ContextThemeWrapper(context, Resource.Style.ColorMenuTextButton))
        {
            Id = View.GenerateViewId()
        };
    }
}
