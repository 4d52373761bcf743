// Stand-in for the Android platform on this machine: flags a paint is made with.
namespace Android.Graphics;

[Flags]
public enum PaintFlags
{
    AntiAlias = 1,
    FilterBitmap = 2,
}
