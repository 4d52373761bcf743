// Stand-in for AndroidX CardView on this machine: a frame layout (its rounded corners and shadow are not drawn here).
using Android.Content;
using Android.Util;
using Android.Widget;

namespace AndroidX.CardView.Widget;

public class CardView : FrameLayout
{
    public CardView(Context context) : base(context)
    {
    }

    public CardView(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }
}
