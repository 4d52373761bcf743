// Stand-in for the Android platform on this machine: one touch event, with the position (and pressure) of each pointer on the screen.
namespace Android.Views;

public sealed class MotionEvent : Java.Lang.Object
{
    private readonly float[] xs;
    private readonly float[] ys;
    private readonly float[] pressures;

    private MotionEvent(long downTime, long eventTime, MotionEventActions action, float[] xs, float[] ys, float[] pressures)
    {
        DownTime = downTime;
        EventTime = eventTime;
        Action = action;
        this.xs = xs;
        this.ys = ys;
        this.pressures = pressures;
    }

    // Times are in milliseconds; a one-pointer event at (x, y) with full pressure.
    public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, MetaState metaState)
        => new(downTime, eventTime, action, new[] { x }, new[] { y }, new[] { 1f });

    public static MotionEvent Obtain(MotionEvent other)
        => new(other.DownTime, other.EventTime, other.Action, (float[])other.xs.Clone(), (float[])other.ys.Clone(), (float[])other.pressures.Clone());

    public long DownTime { get; }

    public long EventTime { get; }

    public MotionEventActions Action { get; }

    public MotionEventActions ActionMasked => Action & MotionEventActions.Mask;

    public int ActionIndex => ((int)Action & (int)MotionEventActions.PointerIndexMask) >> (int)MotionEventActions.PointerIndexShift;

    public int PointerCount => xs.Length;

    // Pointers keep their index as their id here.
    public int GetPointerId(int pointerIndex) => pointerIndex;

    public int FindPointerIndex(int pointerId) => pointerId < PointerCount ? pointerId : -1;

    public float GetX() => xs[0];

    public float GetY() => ys[0];

    public float GetX(int pointerIndex) => xs[pointerIndex];

    public float GetY(int pointerIndex) => ys[pointerIndex];

    public float GetPressure(int pointerIndex) => pressures[pointerIndex];

    public void OffsetLocation(float deltaX, float deltaY)
    {
        for (var i = 0; i < xs.Length; i++)
        {
            xs[i] += deltaX;
            ys[i] += deltaY;
        }
    }

    // Android returns the event to a pool; here events are plain objects that the garbage collector takes.
    public void Recycle()
    {
    }
}
