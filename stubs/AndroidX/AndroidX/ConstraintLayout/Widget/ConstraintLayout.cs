// Stand-in for AndroidX on this machine: a layout whose children keep the constraints they are given but are placed as in a frame layout, each at its top and left margins from the layout's top left.
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.ConstraintLayout.Widget;

public partial class ConstraintLayout : ViewGroup
{
    protected ConstraintLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    public ConstraintLayout(Context context) : base(context)
    {
    }

    public ConstraintLayout(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
    {
        base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
        MeasureChildrenWithMargins(widthMeasureSpec, heightMeasureSpec);
    }

    protected override void OnLayout(bool changed, int left, int top, int right, int bottom) => LayoutChildrenAtMargins();

    protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

    // Each constraint is the id of the view an edge is tied to, or -1 when unset.
    public new partial class LayoutParams : MarginLayoutParams
    {
        private const int Unset = -1;

        public LayoutParams(int width, int height) : base(width, height)
        {
        }

        public int TopToTop { get; set; } = Unset;

        public int TopToBottom { get; set; } = Unset;

        public int BottomToBottom { get; set; } = Unset;

        public int LeftToLeft { get; set; } = Unset;

        public int RightToRight { get; set; } = Unset;
    }
}
