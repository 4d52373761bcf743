// Stand-in for the Android platform on this machine: the EXIF orientation values the app reads.
namespace Android.Media;

public enum Orientation
{
    Normal = 1,
    Rotate180 = 3,
    Rotate90 = 6,
    Rotate270 = 8,
}
