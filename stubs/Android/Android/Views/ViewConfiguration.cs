// Stand-in for the Android platform on this machine: the touch distances of the phone's screen, in pixels.
using Android.Content;

namespace Android.Views;

public class ViewConfiguration : Java.Lang.Object
{
    private readonly float density;

    private ViewConfiguration(Context context)
    {
        density = context.Resources.DisplayMetrics.Density;
    }

    // A finger moving this far pages (16 dp).
    public int ScaledPagingTouchSlop => (int)(16 * density);

    public static ViewConfiguration Get(Context context) => new(context);
}
