// Stand-in for the Android platform on this machine: an image view given a bitmap (the drawable it then shows holds it) and how it scales its image.
using Android.Graphics;
using Android.Graphics.Drawables;

namespace Android.Widget;

public partial class ImageView
{
    private BitmapDrawable bitmapDrawable;

    // The drawable shown: the resource's, or the bitmap's; null when none.
    public Drawable Drawable => ImageResource != 0 ? new Drawable("@drawable/" + Resources.GetResourceEntryName(ImageResource)) : bitmapDrawable;

    internal ScaleType ImageScaleType { get; private set; }

    // A bitmap replaces the image shown; null shows none.
    public void SetImageBitmap(Bitmap bm)
    {
        ImageResource = 0;
        bitmapDrawable = bm == null ? null : new BitmapDrawable(bm);
    }

    public void SetScaleType(ScaleType scaleType) => ImageScaleType = scaleType;

    // How the image fits the view's bounds.
    public sealed class ScaleType : Java.Lang.Object
    {
        private ScaleType()
        {
        }

        // Scaled down, keeping its proportions, until it fits; centred.
        public static ScaleType CenterInside { get; } = new();
    }
}
