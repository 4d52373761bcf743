// Stand-in for the Android platform on this machine: a layout that puts its children one after another, down a column or along a row.
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget;

public partial class LinearLayout : ViewGroup
{
    protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    public LinearLayout(Context context) : base(context)
    {
    }

    public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
    {
        Orientation = attrs?.GetAttributeValue(LayoutInflater.AndroidNamespace, "orientation") == "vertical" ? Orientation.Vertical : Orientation.Horizontal;
    }

    public Orientation Orientation { get; set; }

    // Each child is measured with the room the ones before it left, then placed after them.
    protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
    {
        base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
        var used = 0;
        for (var i = 0; i < ChildCount; i++)
        {
            var child = GetChildAt(i);
            if (child.Visibility == ViewStates.Gone)
            {
                continue;
            }

            // Weights are not applied here, unlike Android, where weighted children share the room
            // left over.
            MeasureChildWithMargins(child, widthMeasureSpec, Orientation == Orientation.Horizontal ? used : 0, heightMeasureSpec, Orientation == Orientation.Vertical ? used : 0);
            used += Orientation == Orientation.Vertical ? child.MeasuredHeight : child.MeasuredWidth;
        }
    }

    protected override void OnLayout(bool changed, int l, int t, int r, int b)
    {
        var offset = 0;
        for (var i = 0; i < ChildCount; i++)
        {
            var child = GetChildAt(i);
            if (child.Visibility == ViewStates.Gone)
            {
                continue;
            }

            // Each child sits flush against the one before, ignoring its margins and gravity,
            // unlike Android, which offsets each child by its margins.
            var (left, top) = Orientation == Orientation.Vertical ? (0, offset) : (offset, 0);
            child.Layout(left, top, left + child.MeasuredWidth, top + child.MeasuredHeight);
            offset += Orientation == Orientation.Vertical ? child.MeasuredHeight : child.MeasuredWidth;
        }
    }

    public new partial class LayoutParams : MarginLayoutParams
    {
        public LayoutParams(int width, int height) : base(width, height)
        {
        }
    }
}

public enum Orientation
{
    Horizontal = 0,
    Vertical = 1,
}
