// Stand-in for the Android platform on this machine: an image view showing a bitmap (Glide sets the images it loads this way).
using Android.Graphics;

namespace Android.Widget;

public partial class ImageView
{
    // The bitmap shown; null when none.
    internal Bitmap ImageBitmap { get; private set; }

    public void SetImageBitmap(Bitmap bm)
    {
        ImageBitmap = bm;
        ImageResource = 0;
    }
}
