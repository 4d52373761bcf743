// Stand-in for the Android platform on this machine: a font face, found among this machine's fonts by SkiaSharp.
using SkiaSharp;

namespace Android.Graphics;

public partial class Typeface : Java.Lang.Object
{
    private Typeface(SKTypeface native)
    {
        Native = native;
    }

    internal SKTypeface Native { get; }

    public static Typeface Default { get; } = new(SKTypeface.Default);

    public static Typeface Create(string familyName, TypefaceStyle style)
    {
        var weight = style.HasFlag(TypefaceStyle.Bold) ? SKFontStyleWeight.Bold : SKFontStyleWeight.Normal;
        var slant = style.HasFlag(TypefaceStyle.Italic) ? SKFontStyleSlant.Italic : SKFontStyleSlant.Upright;
        return new Typeface(SKTypeface.FromFamilyName(familyName, weight, SKFontStyleWidth.Normal, slant));
    }
}
