// Stand-in for the Android platform on this machine: follows the span between two or more fingers and reports pinches as a scale factor (the current span over the previous one).
using Android.Content;

namespace Android.Views;

public class ScaleGestureDetector : Java.Lang.Object
{
    private readonly IOnScaleGestureListener listener;
    private bool inProgress;
    private float previousSpan;
    private float currentSpan;

    public ScaleGestureDetector(Context context, IOnScaleGestureListener listener)
    {
        this.listener = listener;
    }

    public float ScaleFactor => previousSpan > 0 ? currentSpan / previousSpan : 1;

    // A pinch begins when a second finger is down and ends when fewer than two stay; a finger joining or leaving ends it and begins a new one from the fingers left.
    public bool OnTouchEvent(MotionEvent e)
    {
        var action = e.ActionMasked;
        var lifted = action == MotionEventActions.PointerUp ? e.ActionIndex : -1;
        var count = e.PointerCount - (lifted >= 0 ? 1 : 0);
        var ending = action is MotionEventActions.Up or MotionEventActions.Cancel || count < 2;
        if (inProgress && (ending || action is MotionEventActions.PointerDown or MotionEventActions.PointerUp))
        {
            listener.OnScaleEnd(this);
            inProgress = false;
        }

        var span = Span(e, lifted);
        if (!inProgress && !ending)
        {
            previousSpan = currentSpan = span;
            inProgress = listener.OnScaleBegin(this);
        }
        else if (inProgress && action == MotionEventActions.Move)
        {
            currentSpan = span;
            // The previous span moves on only when the listener took the step, so untaken steps add up.
            if (listener.OnScale(this))
            {
                previousSpan = currentSpan;
            }
        }

        return true;
    }

    // Twice the fingers' mean distance from their centre, across x and y together; the lifted finger does not count.
    private static float Span(MotionEvent e, int lifted)
    {
        var count = 0;
        float sumX = 0, sumY = 0, devX = 0, devY = 0;
        for (var i = 0; i < e.PointerCount; i++)
        {
            if (i != lifted)
            {
                sumX += e.GetX(i);
                sumY += e.GetY(i);
                count++;
            }
        }

        for (var i = 0; i < e.PointerCount; i++)
        {
            if (i != lifted)
            {
                devX += System.Math.Abs(e.GetX(i) - sumX / count);
                devY += System.Math.Abs(e.GetY(i) - sumY / count);
            }
        }

        return count == 0 ? 0 : (float)System.Math.Sqrt(System.Math.Pow(devX / count * 2, 2) + System.Math.Pow(devY / count * 2, 2));
    }

    public interface IOnScaleGestureListener
    {
        bool OnScale(ScaleGestureDetector detector);

        bool OnScaleBegin(ScaleGestureDetector detector);

        void OnScaleEnd(ScaleGestureDetector detector);
    }

    // Begins every pinch and takes no step, for subclasses to override what they need.
    public class SimpleOnScaleGestureListener : Java.Lang.Object, IOnScaleGestureListener
    {
        public virtual bool OnScale(ScaleGestureDetector detector) => false;

        public virtual bool OnScaleBegin(ScaleGestureDetector detector) => true;

        public virtual void OnScaleEnd(ScaleGestureDetector detector)
        {
        }
    }
}
