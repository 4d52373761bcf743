// Stand-in for the Android platform on this machine: the events of a view: attached to and detached from the window (raised when the host shows or takes down the view's tree, after OnAttachedToWindow and OnDetachedFromWindow; attaching asks for the window's first traversal), and the input events the host never produces (declared only).
namespace Android.Views;

public partial class View
{
    public event EventHandler<ViewAttachedToWindowEventArgs> ViewAttachedToWindow;

    public event EventHandler<ViewDetachedFromWindowEventArgs> ViewDetachedFromWindow;

    public event EventHandler<UnhandledKeyEventEventArgs> UnhandledKeyEvent;

    public event EventHandler<CapturedPointerEventArgs> CapturedPointer;

    public event EventHandler<ContextClickEventArgs> ContextClick;

    public event EventHandler<CreateContextMenuEventArgs> ContextMenuCreated;

    public event EventHandler<DragEventArgs> Drag;

    public event EventHandler<GenericMotionEventArgs> GenericMotion;

    public event EventHandler<HoverEventArgs> Hover;

    public event EventHandler<KeyEventArgs> KeyPress;

    public event EventHandler<LongClickEventArgs> LongClick;

    public event EventHandler<LongClickUseDefaultHapticFeedbackEventArgs> LongClickUseDefaultHapticFeedback;

    public event EventHandler<ScrollChangeEventArgs> ScrollChange;

    public event EventHandler<SystemUiVisibilityChangeEventArgs> SystemUiVisibilityChange;

    public event EventHandler<FocusChangeEventArgs> FocusChange;

    internal bool IsAttachedToWindow { get; private set; }

    // A finger held on the view: its long-click handlers run; false when it has none.
    public bool PerformLongClick()
    {
        if (LongClick == null)
        {
            return false;
        }

        LongClick(this, new LongClickEventArgs());
        return true;
    }

    // Clicks run at once when the finger lifts, so no click is ever waiting: there is nothing to cancel.
    public void CancelPendingInputEvents()
    {
    }

    // The host calls this on the root of the tree it shows (an activity's content, a dialog); a group hands it on to its children after itself.
    internal virtual void DispatchAttachedToWindow()
    {
        if (IsAttachedToWindow)
        {
            return;
        }

        IsAttachedToWindow = true;
        AttachTreeObserver();
        OnAttachedToWindow();
        ViewAttachedToWindow?.Invoke(this, new ViewAttachedToWindowEventArgs(this));
    }

    // The host calls this on the root of the tree it takes down; a group hands it on to its children before itself.
    internal virtual void DispatchDetachedFromWindow()
    {
        if (!IsAttachedToWindow)
        {
            return;
        }

        IsAttachedToWindow = false;
        OnDetachedFromWindow();
        ViewDetachedFromWindow?.Invoke(this, new ViewDetachedFromWindowEventArgs(this));
    }

    public class ViewAttachedToWindowEventArgs : EventArgs
    {
        public ViewAttachedToWindowEventArgs(View attachedView)
        {
            AttachedView = attachedView;
        }

        public View AttachedView { get; }
    }

    public class ViewDetachedFromWindowEventArgs : EventArgs
    {
        public ViewDetachedFromWindowEventArgs(View detachedView)
        {
            DetachedView = detachedView;
        }

        public View DetachedView { get; }
    }

    public class UnhandledKeyEventEventArgs : EventArgs
    {
    }

    public class CapturedPointerEventArgs : EventArgs
    {
    }

    public class ContextClickEventArgs : EventArgs
    {
    }

    public class CreateContextMenuEventArgs : EventArgs
    {
    }

    public class DragEventArgs : EventArgs
    {
    }

    public class GenericMotionEventArgs : EventArgs
    {
    }

    public class HoverEventArgs : EventArgs
    {
    }

    public class KeyEventArgs : EventArgs
    {
    }

    public class LongClickEventArgs : EventArgs
    {
    }

    public class LongClickUseDefaultHapticFeedbackEventArgs : EventArgs
    {
    }

    public class ScrollChangeEventArgs : EventArgs
    {
    }

    public class SystemUiVisibilityChangeEventArgs : EventArgs
    {
    }

    public class FocusChangeEventArgs : EventArgs
    {
    }
}
