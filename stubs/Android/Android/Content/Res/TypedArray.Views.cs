// Stand-in for the Android platform on this machine: a styled attribute as a colour state list or as a size in whole pixels.
namespace Android.Content.Res;

public partial class TypedArray
{
    // null when the attribute is not given.
    public ColorStateList GetColorStateList(int index) => values[index] is { } value ? new ColorStateList(Resources.ParseColor(value)) : null;

    // Rounded to whole pixels, and at least one pixel when the size is not 0.
    public int GetDimensionPixelSize(int index, int defValue)
    {
        if (values[index] is not { } value)
        {
            return defValue;
        }

        var size = resources.ParseDimension(value);
        var pixels = (int)System.Math.Round(size, MidpointRounding.AwayFromZero);
        return pixels == 0 && size != 0 ? System.Math.Sign(size) : pixels;
    }
}
