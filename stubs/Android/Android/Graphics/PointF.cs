// Stand-in for the Android platform on this machine: a point with float coordinates.
namespace Android.Graphics;

public class PointF : Java.Lang.Object
{
    public PointF()
    {
    }

    public PointF(float x, float y)
    {
        X = x;
        Y = y;
    }

    public float X { get; set; }

    public float Y { get; set; }
}
