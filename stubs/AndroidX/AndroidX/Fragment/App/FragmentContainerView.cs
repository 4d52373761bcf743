// Stand-in for AndroidX on this machine: the frame a FragmentManager puts fragments' views in.
using Android.Content;
using Android.Util;
using Android.Widget;

namespace AndroidX.Fragment.App;

public class FragmentContainerView : FrameLayout
{
    public FragmentContainerView(Context context) : base(context)
    {
    }

    public FragmentContainerView(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }
}
