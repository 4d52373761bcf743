// Stand-in for the Android platform on this machine: the listeners of a window's view tree, told of its traversals. A traversal (the windows laid out, global layout after an attach, pre-draw, then the windows drawn) runs after the current message whenever a view is attached to the window or invalidated, as Android's traversal would.
using Android.OS;

namespace Android.Views;

public sealed class ViewTreeObserver : Java.Lang.Object
{
    private readonly List<IOnGlobalLayoutListener> globalLayoutListeners = new();
    private EventHandler<PreDrawEventArgs> preDraw;
    private bool traversalScheduled;
    private bool attached;

    internal ViewTreeObserver()
    {
    }

    public interface IOnGlobalLayoutListener
    {
        void OnGlobalLayout();
    }

    public event EventHandler<PreDrawEventArgs> PreDraw
    {
        add => preDraw += value;
        remove => preDraw -= value;
    }

    public void AddOnGlobalLayoutListener(IOnGlobalLayoutListener listener)
    {
        if (listener == null)
        {
            throw new Java.Lang.IllegalArgumentException("listener cannot be null");
        }

        globalLayoutListeners.Add(listener);
    }

    public void RemoveOnGlobalLayoutListener(IOnGlobalLayoutListener listener) => globalLayoutListeners.Remove(listener);

    // A detached view's observer joins the window's as the view is attached.
    internal void Merge(ViewTreeObserver observer)
    {
        globalLayoutListeners.AddRange(observer.globalLayoutListeners);
        preDraw += observer.preDraw;
        observer.globalLayoutListeners.Clear();
        observer.preDraw = null;
    }

    // One traversal for all the attaches and invalidations of the current message.
    internal void ScheduleTraversal(bool attach = true)
    {
        attached |= attach;
        if (traversalScheduled || Looper.MainLooper == null)
        {
            return;
        }

        traversalScheduled = true;
        new Handler(Looper.MainLooper).Post(() =>
        {
            traversalScheduled = false;
            App.ActivityThread.LayOutWindows();
            if (attached)
            {
                attached = false;
                DispatchOnGlobalLayout();
            }

            DispatchOnPreDraw();
            App.ActivityThread.DrawWindows();
        });
    }

    private void DispatchOnGlobalLayout()
    {
        foreach (var listener in globalLayoutListeners.ToList())
        {
            listener.OnGlobalLayout();
        }
    }

    // Each handler says in Handled whether the frame may draw; the windows are drawn either way.
    private void DispatchOnPreDraw() => preDraw?.Invoke(this, new PreDrawEventArgs(true));

    public class PreDrawEventArgs : EventArgs
    {
        public PreDrawEventArgs(bool handled)
        {
            Handled = handled;
        }

        public bool Handled { get; set; }
    }
}
