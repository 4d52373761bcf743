/*
 * Shared state of the gesture detectors: each touch goes to handleStartProgressEvent until a
 * subclass sets mGestureInProgress, then to handleInProgressEvent. updateStateByEvent keeps a copy
 * of the current event and the time and pressure against the previous one, which subclasses keep in
 * mPrevEvent.
 */
using Android.Content;
using Android.Views;

namespace Quaritro.Xamarin.PhotoEditor.Gestures;

public abstract class BaseGestureDetector
{
	/// <summary>
	/// A move whose pressure falls below this share of the previous one is taken as a finger
	/// lifting and is not reported.
	/// </summary>
	protected const float PRESSURE_THRESHOLD = 0.67f;

	protected readonly Context mContext;

	protected bool mGestureInProgress;

	protected MotionEvent? mPrevEvent;

	protected MotionEvent? mCurrEvent;

	protected float mCurrPressure;

	protected float mPrevPressure;

	protected long mTimeDelta;

	protected BaseGestureDetector(Context context)
	{
		mContext = context;
	}

	/// <summary>
	/// Always consumes the event, so the later events of the gesture keep arriving.
	/// </summary>
	public bool OnTouchEvent(MotionEvent motionEvent)
	{
		var actionCode = motionEvent.ActionMasked;
		if (!mGestureInProgress)
		{
			handleStartProgressEvent(actionCode, motionEvent);
		}
		else
		{
			handleInProgressEvent(actionCode, motionEvent);
		}
		return true;
	}

	protected abstract void handleStartProgressEvent(MotionEventActions actionCode, MotionEvent motionEvent);

	protected abstract void handleInProgressEvent(MotionEventActions actionCode, MotionEvent motionEvent);

	protected virtual void updateStateByEvent(MotionEvent curr)
	{
		var prev = mPrevEvent;

		mCurrEvent?.Recycle();
		mCurrEvent = MotionEvent.Obtain(curr);

		mTimeDelta = curr.EventTime - prev.EventTime;
		mCurrPressure = curr.GetPressure(curr.ActionIndex);
		mPrevPressure = prev.GetPressure(prev.ActionIndex);
	}

	protected virtual void resetState()
	{
		mPrevEvent?.Recycle();
		mPrevEvent = null;
		mCurrEvent?.Recycle();
		mCurrEvent = null;
		mGestureInProgress = false;
	}
}
