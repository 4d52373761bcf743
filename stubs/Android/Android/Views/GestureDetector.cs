// Stand-in for the Android platform on this machine: turns one finger's touch events into downs, single taps, double taps and long presses. With no clock of its own, a long press is noticed at the first event after the finger has been held still long enough.
using Android.Content;

namespace Android.Views;

public class GestureDetector : Java.Lang.Object
{
    // Android's default timeouts (ms) and slops (pixels at density 1).
    private const long LongPressTimeout = 400;
    private const long DoubleTapTimeout = 300;
    private const float TouchSlop = 8;
    private const float DoubleTapSlop = 100;

    private readonly IOnGestureListener listener;
    private readonly IOnDoubleTapListener doubleTapListener;
    private MotionEvent currentDown;
    private MotionEvent previousTapUp;
    private bool isTap;
    private bool longPressed;
    private bool isDoubleTap;

    public GestureDetector(Context context, IOnGestureListener listener)
    {
        this.listener = listener;
        doubleTapListener = listener as IOnDoubleTapListener;
    }

    public bool OnTouchEvent(MotionEvent e)
    {
        var handled = false;
        switch (e.ActionMasked)
        {
            case MotionEventActions.Down:
                // A second tap close in time and place to the first makes a double tap, reported with the first tap's down.
                isDoubleTap = doubleTapListener != null && previousTapUp != null
                    && e.EventTime - previousTapUp.EventTime <= DoubleTapTimeout
                    && Distance(currentDown, e) <= DoubleTapSlop;
                if (isDoubleTap)
                {
                    handled = doubleTapListener.OnDoubleTap(currentDown);
                }

                currentDown = MotionEvent.Obtain(e);
                isTap = true;
                longPressed = false;
                handled |= listener.OnDown(e);
                break;
            case MotionEventActions.PointerDown:
                isTap = false;
                break;
            case MotionEventActions.Move:
                CheckLongPress(e);
                isTap = isTap && Distance(currentDown, e) <= TouchSlop;
                break;
            case MotionEventActions.Up:
                CheckLongPress(e);
                var tapped = isTap && !longPressed && !isDoubleTap;
                if (tapped)
                {
                    handled = listener.OnSingleTapUp(e);
                }

                previousTapUp = tapped ? MotionEvent.Obtain(e) : null;
                break;
            case MotionEventActions.Cancel:
                isTap = false;
                previousTapUp = null;
                break;
        }

        return handled;
    }

    private void CheckLongPress(MotionEvent e)
    {
        if (isTap && !longPressed && e.EventTime - currentDown.EventTime >= LongPressTimeout)
        {
            longPressed = true;
            listener.OnLongPress(currentDown);
        }
    }

    private static float Distance(MotionEvent a, MotionEvent b)
        => (float)System.Math.Sqrt(System.Math.Pow(a.GetX() - b.GetX(), 2) + System.Math.Pow(a.GetY() - b.GetY(), 2));

    public interface IOnGestureListener
    {
        bool OnDown(MotionEvent e);

        void OnLongPress(MotionEvent e);

        bool OnSingleTapUp(MotionEvent e);
    }

    public interface IOnDoubleTapListener
    {
        bool OnDoubleTap(MotionEvent e);
    }

    // Listens to every gesture and handles none, for subclasses to override what they need.
    public class SimpleOnGestureListener : Java.Lang.Object, IOnGestureListener, IOnDoubleTapListener
    {
        public virtual bool OnDown(MotionEvent e) => false;

        public virtual void OnLongPress(MotionEvent e)
        {
        }

        public virtual bool OnSingleTapUp(MotionEvent e) => false;

        public virtual bool OnDoubleTap(MotionEvent e) => false;
    }
}
