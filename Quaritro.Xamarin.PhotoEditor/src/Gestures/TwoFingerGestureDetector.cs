/*
 * Adds to the shared state the vector from the first finger to the second, in the previous event
 * and in the current one, for detectors that follow two fingers.
 */
using Android.Content;
using Android.Views;

namespace Quaritro.Xamarin.PhotoEditor.Gestures;

public abstract class TwoFingerGestureDetector : BaseGestureDetector
{
	protected float mPrevFingerDiffX;

	protected float mPrevFingerDiffY;

	protected float mCurrFingerDiffX;

	protected float mCurrFingerDiffY;

	protected TwoFingerGestureDetector(Context context) : base(context)
	{
	}

	protected override void updateStateByEvent(MotionEvent curr)
	{
		base.updateStateByEvent(curr);

		var prev = mPrevEvent;

		mPrevFingerDiffX = prev.GetX(1) - prev.GetX(0);
		mPrevFingerDiffY = prev.GetY(1) - prev.GetY(0);

		mCurrFingerDiffX = curr.GetX(1) - curr.GetX(0);
		mCurrFingerDiffY = curr.GetY(1) - curr.GetY(0);
	}
}
