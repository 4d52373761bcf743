/*
 * Detects a drag with any number of fingers. A finger going down starts the state, the first move
 * starts the gesture, and each later move raises Moving with the distance the focal point (the
 * mean of the finger positions) travelled since the previous event. A move that changes the finger
 * count reports no distance, so adding or lifting a finger does not make the focus jump.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Views;

namespace Quaritro.Xamarin.PhotoEditor.Gestures;

public class MoveGestureDetector : BaseGestureDetector
{
	/// <summary>
	/// Handled carries the handler's answer back to the detector: a handled move becomes the
	/// previous event of the next one.
	/// </summary>
	public class MoveGestureEventArgs
	{
		public MoveGestureDetector Detector { get; set; }

		public bool Handled { get; set; }
	}

	private PointF mFocusDelta = new PointF();

	public event EventHandler<MoveGestureEventArgs>? Moving;

	public MoveGestureDetector(Context context) : base(context)
	{
	}

	protected override void handleStartProgressEvent(MotionEventActions actionCode, MotionEvent motionEvent)
	{
		switch (actionCode)
		{
			case MotionEventActions.Down:
				resetState(); // In case we missed an UP/CANCEL event
				mPrevEvent = MotionEvent.Obtain(motionEvent);
				mTimeDelta = 0;
				updateStateByEvent(motionEvent);
				break;

			case MotionEventActions.Move:
				mGestureInProgress = true;
				break;
		}
	}

	protected override void handleInProgressEvent(MotionEventActions actionCode, MotionEvent motionEvent)
	{
		switch (actionCode)
		{
			case MotionEventActions.Up:
			case MotionEventActions.Cancel:
				resetState();
				break;

			case MotionEventActions.Move:
				updateStateByEvent(motionEvent);
				if (mCurrPressure / mPrevPressure > PRESSURE_THRESHOLD)
				{
					var onMoving = new MoveGestureEventArgs { Detector = this, Handled = false };
					OnMoving(onMoving);
					if (onMoving.Handled)
					{
						mPrevEvent.Recycle();
						mPrevEvent = MotionEvent.Obtain(motionEvent);
					}
				}
				break;
		}
	}

	protected override void updateStateByEvent(MotionEvent curr)
	{
		base.updateStateByEvent(curr);

		var prev = mPrevEvent;
		var currFocus = determineFocalPoint(curr);
		var prevFocus = determineFocalPoint(prev);

		mFocusDelta = prev.PointerCount != curr.PointerCount
			? new PointF()
			: new PointF(currFocus.X - prevFocus.X, currFocus.Y - prevFocus.Y);
	}

	private static PointF determineFocalPoint(MotionEvent motionEvent)
	{
		var pointerCount = motionEvent.PointerCount;
		float x = 0f;
		float y = 0f;
		for (var i = 0; i < pointerCount; i++)
		{
			x += motionEvent.GetX(i);
			y += motionEvent.GetY(i);
		}
		return new PointF(x / pointerCount, y / pointerCount);
	}

	/// <summary>
	/// The distance the focal point moved between the previous event and the current one, in
	/// pixels.
	/// </summary>
	public PointF getFocusDelta()
	{
		return mFocusDelta;
	}

	protected virtual void OnMoving(MoveGestureEventArgs e)
	{
		Moving?.Invoke(this, e);
	}
}
