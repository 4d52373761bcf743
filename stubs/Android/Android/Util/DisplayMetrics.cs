// Stand-in for the Android platform on this machine: the screen of the phone the host plays, a 1080 x 2340 pixel screen at 2.75 pixels a dp.
namespace Android.Util;

public class DisplayMetrics : Java.Lang.Object
{
    public int WidthPixels { get; set; } = 1080;

    public int HeightPixels { get; set; } = 2340;

    public float Density { get; set; } = 2.75f;
}
