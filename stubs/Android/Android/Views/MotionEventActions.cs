// Stand-in for the Android platform on this machine: what a touch event reports; the pointer index of a PointerDown or PointerUp sits in the second byte.
namespace Android.Views;

[Flags]
public enum MotionEventActions
{
    Down = 0,
    Up = 1,
    Move = 2,
    Cancel = 3,
    Outside = 4,
    PointerDown = 5,
    PointerUp = 6,
    Mask = 0xFF,
    PointerIndexMask = 0xFF00,
    PointerIndexShift = 8,
}
