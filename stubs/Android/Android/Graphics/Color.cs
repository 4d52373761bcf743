// Stand-in for the Android platform on this machine: a 32-bit ARGB colour.
namespace Android.Graphics;

public readonly partial struct Color
{
    private readonly int argb;

    public Color(int argb)
    {
        this.argb = argb;
    }

    public Color(int r, int g, int b, int a)
        : this((a & 0xFF) << 24 | (r & 0xFF) << 16 | (g & 0xFF) << 8 | (b & 0xFF))
    {
    }

    public byte A => (byte)(argb >> 24);

    public byte R => (byte)(argb >> 16);

    public byte G => (byte)(argb >> 8);

    public byte B => (byte)argb;

    public static Color Transparent => new(0);

    public static Color Red => new(System.Drawing.Color.Red.ToArgb());

    public static Color Green => new(System.Drawing.Color.Green.ToArgb());

    public static Color White => new(System.Drawing.Color.White.ToArgb());

    public int ToArgb() => argb;

    public static implicit operator int(Color color) => color.argb;

    public static implicit operator Color(int argb) => new(argb);

    // "#RRGGBB" (opaque) or "#AARRGGBB".
    public static Color ParseColor(string colorString)
    {
        if (colorString.StartsWith('#') && (colorString.Length == 7 || colorString.Length == 9)
            && uint.TryParse(colorString[1..], System.Globalization.NumberStyles.HexNumber, null, out var value))
        {
            return new Color((int)(colorString.Length == 7 ? value | 0xFF000000 : value));
        }

        // Colour names such as "red" also throw here, while Android's parseColor accepts them.
        throw new Java.Lang.IllegalArgumentException("Unknown color");
    }
}
