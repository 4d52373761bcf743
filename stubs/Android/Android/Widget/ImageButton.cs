// Stand-in for the Android platform on this machine: an image the person clicks; it takes every touch on it, as a button does.
using Android.Content;
using Android.Util;

namespace Android.Widget;

public class ImageButton : ImageView
{
    public ImageButton(Context context) : base(context)
    {
        Clickable = true;
    }

    public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs)
    {
        Clickable = true;
    }
}
