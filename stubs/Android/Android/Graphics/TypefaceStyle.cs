// Stand-in for the Android platform on this machine: the style of a typeface.
namespace Android.Graphics;

[Flags]
public enum TypefaceStyle
{
    Normal = 0,
    Bold = 1,
    Italic = 2,
    BoldItalic = 3,
}
