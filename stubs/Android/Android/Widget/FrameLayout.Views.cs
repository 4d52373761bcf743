// Stand-in for the Android platform on this machine: the layout parameters of a frame's child: its size and margins.
using Android.Views;

namespace Android.Widget;

public partial class FrameLayout
{
    public new class LayoutParams : MarginLayoutParams
    {
        public LayoutParams(int width, int height) : base(width, height)
        {
        }
    }
}
