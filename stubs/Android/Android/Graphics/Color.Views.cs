// Stand-in for the Android platform on this machine: opaque colours from their red, green and blue, and black.
namespace Android.Graphics;

public readonly partial struct Color
{
    public Color(int r, int g, int b) : this(r, g, b, 255)
    {
    }

    public static Color Black => new(System.Drawing.Color.Black.ToArgb());
}
