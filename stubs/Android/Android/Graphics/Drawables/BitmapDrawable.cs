// Stand-in for the Android platform on this machine: a drawable showing a bitmap, as an image view holds one it was given.
namespace Android.Graphics.Drawables;

public class BitmapDrawable : Drawable
{
    internal BitmapDrawable(Bitmap bitmap)
    {
        Bitmap = bitmap;
    }

    internal Bitmap Bitmap { get; }
}
