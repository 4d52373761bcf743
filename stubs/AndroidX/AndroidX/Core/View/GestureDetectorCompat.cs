// Stand-in for AndroidX Core on this machine: the compat gesture detector, which hands on to the platform's.
using Android.Content;
using Android.Views;

namespace AndroidX.Core.View;

public sealed class GestureDetectorCompat : Java.Lang.Object
{
    private readonly GestureDetector detector;

    public GestureDetectorCompat(Context context, GestureDetector.IOnGestureListener listener)
    {
        detector = new GestureDetector(context, listener);
    }

    public bool OnTouchEvent(MotionEvent e) => detector.OnTouchEvent(e);
}
