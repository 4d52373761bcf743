// Stand-in for the Android platform on this machine: a view holding child views, which it measures, draws in order (the last on top) and hands touches to.
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using SkiaSharp;

namespace Android.Views;

public abstract partial class ViewGroup : View, IViewParent
{
    private readonly List<View> children = new();
    private View touchTarget;

    protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    public ViewGroup(Context context) : base(context)
    {
        SetWillNotDraw(true);
    }

    public ViewGroup(Context context, IAttributeSet attrs) : this(context)
    {
    }

    public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : this(context)
    {
    }

    public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context)
    {
    }

    public int ChildCount => children.Count;

    public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;

    // Adds the child last (on top); a view that already has a parent is refused.
    public void AddView(View child)
    {
        if (child.Parent != null)
        {
            throw new Java.Lang.IllegalStateException("The specified child already has a parent. You must call removeView() on the child's parent first.");
        }

        child.LayoutParameters ??= GenerateDefaultLayoutParams();
        children.Add(child);
        child.Parent = this;
        RequestLayout();
        NotifyChildViewAdded(child);
    }

    public void AddView(View child, LayoutParams layoutParameters)
    {
        child.LayoutParameters = layoutParameters;
        AddView(child);
    }

    public void RemoveAllViews()
    {
        foreach (var child in children.ToList())
        {
            RemoveView(child);
        }
    }

    internal override View FindViewTraversal(int id)
        => base.FindViewTraversal(id) ?? children.Select(child => child.FindViewTraversal(id)).FirstOrDefault(found => found != null);

    // Removing a view that is not a child (or null) does nothing.
    public void RemoveView(View view)
    {
        if (!children.Remove(view))
        {
            return;
        }

        view.Parent = null;
        if (touchTarget == view)
        {
            touchTarget = null;
        }

        RequestLayout();
        NotifyChildViewRemoved(view);
    }

    // The layout parameters a layout's XML gives a child of this group: its size ("match_parent", "wrap_content" or a dimension).
    public virtual LayoutParams GenerateLayoutParams(IAttributeSet attrs)
    {
        var resources = Android.Content.Res.Resources.System;
        int Size(string name) => attrs.GetAttributeValue(LayoutInflater.AndroidNamespace, name) switch
        {
            "match_parent" or "fill_parent" => LayoutParams.MatchParent,
            "wrap_content" or null => LayoutParams.WrapContent,
            var value => (int)resources.ParseDimension(resources.Resolve(value)),
        };
        return new MarginLayoutParams(Size("layout_width"), Size("layout_height"));
    }

    protected virtual LayoutParams GenerateDefaultLayoutParams() => new(LayoutParams.WrapContent, LayoutParams.WrapContent);

    protected abstract override void OnLayout(bool changed, int l, int t, int r, int b);

    // Measures the child within the parent's offer, less its margins and the room already used.
    protected void MeasureChildWithMargins(View child, int parentWidthMeasureSpec, int widthUsed, int parentHeightMeasureSpec, int heightUsed)
    {
        var layoutParameters = child.LayoutParameters;
        var margins = layoutParameters as MarginLayoutParams;
        child.Measure(
            GetChildMeasureSpec(parentWidthMeasureSpec, (margins?.LeftMargin ?? 0) + (margins?.RightMargin ?? 0) + widthUsed, layoutParameters.Width),
            GetChildMeasureSpec(parentHeightMeasureSpec, (margins?.TopMargin ?? 0) + (margins?.BottomMargin ?? 0) + heightUsed, layoutParameters.Height));
    }

    // Measures every child with its margins (FrameLayout, RelativeLayout).
    protected void MeasureChildrenWithMargins(int widthMeasureSpec, int heightMeasureSpec)
    {
        for (var i = 0; i < ChildCount; i++)
        {
            MeasureChildWithMargins(GetChildAt(i), widthMeasureSpec, 0, heightMeasureSpec, 0);
        }
    }

    // Places every child at its top and left margins from this layout's top left (FrameLayout, RelativeLayout).
    protected void LayoutChildrenAtMargins()
    {
        for (var i = 0; i < ChildCount; i++)
        {
            var child = GetChildAt(i);
            var margins = child.LayoutParameters as MarginLayoutParams;
            var childLeft = margins?.LeftMargin ?? 0;
            var childTop = margins?.TopMargin ?? 0;
            child.Layout(childLeft, childTop, childLeft + child.MeasuredWidth, childTop + child.MeasuredHeight);
        }
    }

    // A fixed size is taken exactly; MatchParent takes the room left on the parent's terms; WrapContent at most that room.
    public static int GetChildMeasureSpec(int spec, int padding, int childDimension)
    {
        if (childDimension >= 0)
        {
            return MeasureSpec.MakeMeasureSpec(childDimension, MeasureSpecMode.Exactly);
        }

        var size = System.Math.Max(0, MeasureSpec.GetSize(spec) - padding);
        var mode = MeasureSpec.GetMode(spec);
        if (childDimension == LayoutParams.WrapContent && mode == MeasureSpecMode.Exactly)
        {
            mode = MeasureSpecMode.AtMost;
        }

        return MeasureSpec.MakeMeasureSpec(size, mode);
    }

    // Each child draws clipped to its bounds, on a canvas of its size whose origin is its top left.
    protected override void DispatchDraw(Canvas canvas)
    {
        foreach (var child in children.ToList())
        {
            canvas.Save();
            canvas.Native.ClipRect(new SKRect(child.Left, child.Top, child.Right, child.Bottom));
            canvas.Translate(child.Left, child.Top);
            child.Draw(new Canvas(canvas, child.Width, child.Height));
            canvas.Restore();
        }
    }

    // A finger going down goes to the topmost child under it that takes it, and the rest of that gesture follows; otherwise the group handles it as a view.
    public override bool DispatchTouchEvent(MotionEvent e)
    {
        if (e.ActionMasked == MotionEventActions.Down)
        {
            touchTarget = null;
            for (var i = children.Count - 1; i >= 0 && touchTarget == null; i--)
            {
                var child = children[i];
                if (e.GetX() >= child.Left && e.GetX() < child.Right && e.GetY() >= child.Top && e.GetY() < child.Bottom
                    && DispatchToChild(child, e))
                {
                    touchTarget = child;
                }
            }

            if (touchTarget != null)
            {
                return true;
            }
        }
        else if (touchTarget != null)
        {
            var target = touchTarget;
            if (e.ActionMasked is MotionEventActions.Up or MotionEventActions.Cancel)
            {
                touchTarget = null;
            }

            return DispatchToChild(target, e);
        }

        return base.DispatchTouchEvent(e);
    }

    private static bool DispatchToChild(View child, MotionEvent e)
    {
        var childEvent = MotionEvent.Obtain(e);
        childEvent.OffsetLocation(-child.Left, -child.Top);
        return child.DispatchTouchEvent(childEvent);
    }

    public class LayoutParams : Java.Lang.Object
    {
        public const int MatchParent = -1;
        public const int WrapContent = -2;

        public LayoutParams(int width, int height)
        {
            Width = width;
            Height = height;
        }

        // A size in pixels, or MatchParent or WrapContent.
        public int Width { get; set; }

        public int Height { get; set; }
    }

    public class MarginLayoutParams : LayoutParams
    {
        public MarginLayoutParams(int width, int height) : base(width, height)
        {
        }

        public void SetMargins(int left, int top, int right, int bottom)
        {
            LeftMargin = left;
            TopMargin = top;
            RightMargin = right;
            BottomMargin = bottom;
        }

        public int LeftMargin { get; set; }

        public int TopMargin { get; set; }

        public int RightMargin { get; set; }

        public int BottomMargin { get; set; }
    }
}
