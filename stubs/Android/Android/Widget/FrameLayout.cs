// Stand-in for the Android platform on this machine: a layout that stacks its children, each at its top and left margins from the layout's top left.
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget;

public partial class FrameLayout : ViewGroup
{
    protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    public FrameLayout(Context context) : base(context)
    {
    }

    public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
    {
    }

    public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
    {
    }

    protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
    {
        base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
        MeasureChildrenWithMargins(widthMeasureSpec, heightMeasureSpec);
    }

    protected override void OnLayout(bool changed, int left, int top, int right, int bottom) => LayoutChildrenAtMargins();
}
