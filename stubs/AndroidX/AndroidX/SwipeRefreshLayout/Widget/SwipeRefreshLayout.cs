// Stand-in for AndroidX on this machine: a frame whose child a downward swipe refreshes.
using Android.Content;
using Android.Util;
using Android.Widget;

namespace AndroidX.SwipeRefreshLayout.Widget;

public class SwipeRefreshLayout : FrameLayout
{
    public SwipeRefreshLayout(Context context) : base(context)
    {
    }

    public SwipeRefreshLayout(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }
}
