// Stand-in for Subsampling Scale Image View on this machine: a view's scale, centre and orientation, kept to give back to a view.
using Android.Graphics;

namespace Com.Davemorrissey.Labs.Subscaleview;

public class ImageViewState : Java.Lang.Object
{
    public ImageViewState(float scale, PointF center, int orientation)
    {
        Scale = scale;
        Center = center;
        Orientation = orientation;
    }

    public float Scale { get; }

    public PointF Center { get; }

    public int Orientation { get; }
}
