// Stand-in for the Android platform on this machine: the window of an activity or dialog, whose decor view holds the content.
using Android.Content;
using Android.Widget;

namespace Android.Views;

public class Window : Java.Lang.Object
{
    internal Window(Context context)
    {
        // android.R.id.content
        DecorView = new FrameLayout(context) { Id = 16908290 };
    }

    public FrameLayout DecorView { get; }

    public void SetLayout(int width, int height) => DecorView.LayoutParameters = new ViewGroup.LayoutParams(width, height);

    public void SetGravity(GravityFlags gravity)
    {
    }
}
