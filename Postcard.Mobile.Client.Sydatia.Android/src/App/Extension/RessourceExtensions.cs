/*
 * Resolves Android resources by name or id for code that has no Context at hand. It uses the
 * application context and reflection over the generated resource constant classes. L returns the
 * text of a string resource and FindDrawable returns a drawable id. FindColor turns a color
 * resource id into a Color and picks the older or the newer API by SDK level.
 */
using ADrawable = global::Android.Graphics.Drawables.Drawable;
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Java.Lang;
using Color = Android.Graphics.Color;
using Exception = System.Exception;
using ResourceString = _Microsoft.Android.Resource.Designer.ResourceConstant.String;
using ResourceDrawable = _Microsoft.Android.Resource.Designer.ResourceConstant.Drawable;
using Application = Android.App.Application;
using Theme = Postcard.Mobile.Client.Sydatia.Core.Models.Theme;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Extension;

public static class RessourceExtensions
{
    /// <summary>
    /// The field named stringName is read as a static int id. For an unknown name, GetField yields
    /// null, the null-conditional passes null on, and unboxing it to int throws
    /// NullReferenceException.
    /// </summary>
    public static string L(this string stringName)
    {
        var id = (int)typeof(ResourceString)
            .GetField(stringName)?
            .GetValue(null);
        return Application.Context.GetText(id);
    }

    /// <summary>
    /// Uses the same reflection lookup as L and fails the same way on an unknown name.
    /// </summary>
    public static int FindDrawable(this string drawableName) =>
        (int)typeof(ResourceDrawable)
            .GetField(drawableName)?
            .GetValue(null);

    public static Color FindColor(this int colorId)
    {
        var color = new Color();
        // Context.GetColor exists only from API 23, so older devices go through
        // Resources.GetColor.
        if ((int)Build.VERSION.SdkInt < 23)
        {
            color = new Color(Application.Context.Resources.GetColor(colorId));
        }
        else
        {
            color = new Color(Application.Context.GetColor(colorId));
        }
        return color;
    }
}
