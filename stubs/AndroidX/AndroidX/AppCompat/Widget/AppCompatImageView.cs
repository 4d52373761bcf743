// Stand-in for AndroidX on this machine: an image view with AppCompat's tinting, a plain image view here.
using Android.Content;
using Android.Util;
using Android.Widget;

namespace AndroidX.AppCompat.Widget;

public class AppCompatImageView : ImageView
{
    public AppCompatImageView(Context context) : base(context)
    {
    }

    public AppCompatImageView(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }
}
