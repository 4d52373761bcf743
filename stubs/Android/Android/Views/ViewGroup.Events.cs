// Stand-in for the Android platform on this machine: the events of a view group: a child added or removed (raised as it happens, the child attached to or detached from the window with its group), and the layout animation's start, repeat and end (declared only: no animation runs here).
namespace Android.Views;

public abstract partial class ViewGroup
{
    public event EventHandler<ChildViewAddedEventArgs> ChildViewAdded;

    public event EventHandler<ChildViewRemovedEventArgs> ChildViewRemoved;

    public event EventHandler<Animations.Animation.AnimationEndEventArgs> AnimationEnd;

    public event EventHandler<Animations.Animation.AnimationRepeatEventArgs> AnimationRepeat;

    public event EventHandler<Animations.Animation.AnimationStartEventArgs> AnimationStart;

    // AddView calls this once the child is in: a group on the window attaches the child too, then ChildViewAdded is raised.
    internal void NotifyChildViewAdded(View child)
    {
        if (IsAttachedToWindow)
        {
            child.DispatchAttachedToWindow();
        }

        ChildViewAdded?.Invoke(this, new ChildViewAddedEventArgs(this, child));
    }

    // RemoveView calls this once the child is out: the child leaves the window, then ChildViewRemoved is raised.
    internal void NotifyChildViewRemoved(View child)
    {
        child.DispatchDetachedFromWindow();
        ChildViewRemoved?.Invoke(this, new ChildViewRemovedEventArgs(this, child));
    }

    internal override void DispatchAttachedToWindow()
    {
        base.DispatchAttachedToWindow();
        for (var i = 0; i < ChildCount; i++)
        {
            GetChildAt(i).DispatchAttachedToWindow();
        }
    }

    internal override void DispatchDetachedFromWindow()
    {
        for (var i = 0; i < ChildCount; i++)
        {
            GetChildAt(i).DispatchDetachedFromWindow();
        }

        base.DispatchDetachedFromWindow();
    }

    public class ChildViewAddedEventArgs : EventArgs
    {
        public ChildViewAddedEventArgs(View parent, View child)
        {
            Parent = parent;
            Child = child;
        }

        public View Parent { get; }

        public View Child { get; }
    }

    public class ChildViewRemovedEventArgs : EventArgs
    {
        public ChildViewRemovedEventArgs(View parent, View child)
        {
            Parent = parent;
            Child = child;
        }

        public View Parent { get; }

        public View Child { get; }
    }
}
