// Stand-in for the Android platform on this machine: a view showing an image, kept as the drawable resource it was given so the host can tell what is shown.
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget;

public partial class ImageView : View
{
    public ImageView(Context context) : base(context)
    {
    }

    public ImageView(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    // The drawable resource shown; 0 when none.
    internal int ImageResource { get; private set; }

    public void SetImageResource(int resId) => ImageResource = resId;

    // The colour the image is tinted with.
    public void SetColorFilter(Graphics.Color color) => ColorFilter = color;

    internal Graphics.Color? ColorFilter { get; private set; }
}
