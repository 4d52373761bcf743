// Stand-in for the Android platform on this machine: typefaces read from the app's font files, and the bold or italic face of a family as this machine's fonts give it.
using SkiaSharp;

namespace Android.Graphics;

public partial class Typeface
{
    internal static Typeface FromFile(string path) => new(SKTypeface.FromFile(path) ?? SKTypeface.Default);

    // The face of the same family in the style; the face itself when this machine has no such face.
    internal Typeface WithStyle(TypefaceStyle style)
    {
        var weight = style.HasFlag(TypefaceStyle.Bold) ? SKFontStyleWeight.Bold : SKFontStyleWeight.Normal;
        var slant = style.HasFlag(TypefaceStyle.Italic) ? SKFontStyleSlant.Italic : SKFontStyleSlant.Upright;
        return new Typeface(SKFontManager.Default.MatchFamily(Native.FamilyName, new SKFontStyle(weight, SKFontStyleWidth.Normal, slant)) ?? Native);
    }
}
