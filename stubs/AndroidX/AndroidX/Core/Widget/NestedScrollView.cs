// Stand-in for AndroidX on this machine: a scrolling frame around one child; the host shows all of it.
using Android.Content;
using Android.Util;
using Android.Widget;

namespace AndroidX.Core.Widget;

public class NestedScrollView : FrameLayout
{
    public NestedScrollView(Context context) : base(context)
    {
    }

    public NestedScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }
}
