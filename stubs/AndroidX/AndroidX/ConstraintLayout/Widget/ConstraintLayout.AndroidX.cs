// Stand-in for AndroidX on this machine: a constraint layout made with a default style, and the dimension ratio a child keeps among its constraints.
using Android.Content;
using Android.Util;

namespace AndroidX.ConstraintLayout.Widget;

public partial class ConstraintLayout
{
    public ConstraintLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
    {
    }

    public new partial class LayoutParams
    {
        // "width:height", optionally after "W," or "H," (the side the ratio sets); null when unset.
        public string DimensionRatio { get; set; }
    }
}
