// Stand-in for the Android platform on this machine: a layout placing each child at its top and left margins from the layout's top left (the relative placement rules its children are given are kept, not applied).
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget;

public partial class RelativeLayout : ViewGroup
{
    protected RelativeLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    public RelativeLayout(Context context) : base(context)
    {
    }

    public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
    {
    }

    public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
    {
    }

    protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
    {
        base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
        MeasureChildrenWithMargins(widthMeasureSpec, heightMeasureSpec);
    }

    protected override void OnLayout(bool changed, int left, int top, int right, int bottom) => LayoutChildrenAtMargins();

    public new partial class LayoutParams : MarginLayoutParams
    {
        public LayoutParams(int width, int height) : base(width, height)
        {
        }
    }
}
