/*
 * Detects a two-finger rotation on top of TwoFingerGestureDetector's shared finger state. Before a
 * gesture is active, a second finger going down resets state, keeps a copy of the event and raises
 * RotateBegin, and the handler's Handled answer decides whether the gesture starts. While the
 * gesture is active, moves raise Rotate, and lifting a finger or cancelling raises RotateEnd and
 * resets. Handlers read the angle change through getRotationDegreesDelta on the Detector they
 * receive.
 */
using System;
using Android.Content;
using Android.Views;

namespace Quaritro.Xamarin.PhotoEditor.Gestures;

public class RotateGestureDetector : TwoFingerGestureDetector
{
	/// <summary>
	/// Handled carries the handler's answer back to the detector, which reads it after the event
	/// returns.
	/// </summary>
	public class RotateGestureEventArgs
	{
		public RotateGestureDetector Detector { get; set; }
		
		public bool Handled { get; set; }
	}

	private bool mSloppyGesture;

	public event EventHandler<RotateGestureEventArgs>? Rotate;
	
	public event EventHandler<RotateGestureEventArgs>? RotateBegin;
	
	public event EventHandler<RotateGestureEventArgs>? RotateEnd;

	public RotateGestureDetector(Context context) : base(context)
	{
	}

	protected override void handleStartProgressEvent(MotionEventActions actionCode, MotionEvent motionEvent)
	{
		switch (actionCode)
		{
			case MotionEventActions.PointerDown:
				// At least the second finger is on screen now

                resetState(); // In case we missed an UP/CANCEL event
                // Obtain makes a copy because Android may reuse the passed event after dispatch;
                // the copy stays as mPrevEvent until it is replaced or recycled.
                mPrevEvent = MotionEvent.Obtain(motionEvent);
                mTimeDelta = 0;

				updateStateByEvent(motionEvent);
                // See if we have a sloppy gesture
                mSloppyGesture = false;

                if (mSloppyGesture == false)
                {
	                // Handled starts true, so the gesture begins unless a handler sets it to
	                // false.
	                var onRotateBegin = new RotateGestureEventArgs { Detector = this, Handled = true };
	                OnRotateBegin(onRotateBegin);
                    // No, we don't have a sloppy gesture. :)
                    mGestureInProgress = onRotateBegin.Handled;
				}
				break;

            case MotionEventActions.Move:
                if (mSloppyGesture == true)
                {
                    // Drop the slop flag if we moved.
                    // Since pointer location relative to each other did not change, we can
                    // simply check for any non-move motion event.
                    mSloppyGesture = false;

                    if(mSloppyGesture == false)
                    {
	                    // Here Handled starts false, so a handler must set it to true for the
	                    // gesture to begin.
	                    var onRotateBegin = new RotateGestureEventArgs { Detector = this, Handled = false };
	                    OnRotateBegin(onRotateBegin);
                        // No, we don't have a sloppy gesture. :)
                        mGestureInProgress = onRotateBegin.Handled;
					}
                }
                break;

			case MotionEventActions.PointerUp:
			case MotionEventActions.Cancel:
            case MotionEventActions.Up:
            default:
				break;
		}
	}

	protected override void handleInProgressEvent(MotionEventActions actionCode, MotionEvent motionEvent)
	{
		switch (actionCode)
		{
			case MotionEventActions.PointerUp:
				updateStateByEvent(motionEvent);

				// If we have a sloppy gesture, let's finish to start FlingDetector
				if (mSloppyGesture != true)
				{
                    var onRotateBegin = new RotateGestureEventArgs { Detector = this, Handled = false };
                    OnRotateEnd(onRotateBegin);
				}
				resetState();
				break;

			case MotionEventActions.Cancel:
				// If we have a sloppy gesture, let's finish to start FlingDetector
				if (mSloppyGesture != true)
				{
					var onRotateBegin = new RotateGestureEventArgs { Detector = this, Handled = false };
					OnRotateEnd(onRotateBegin);
				}
				resetState();
				break;

			case MotionEventActions.Move:
				updateStateByEvent(motionEvent);
				if(mCurrPressure / mPrevPressure > PRESSURE_THRESHOLD)
				{
					var onRotateBegin = new RotateGestureEventArgs { Detector = this, Handled = false };
					OnRotate(onRotateBegin);
					// Only a handled Rotate replaces mPrevEvent with a copy of this event and
					// recycles the old copy; otherwise the old copy stays as the previous event.
					if (onRotateBegin.Handled) {
						mPrevEvent.Recycle();
						mPrevEvent = MotionEvent.Obtain(motionEvent);
					}
				}
				break;

            case MotionEventActions.Down:
			case MotionEventActions.PointerDown:
            case MotionEventActions.Up:
			default:
				break;
		}
	}

	protected override void resetState()
	{
		base.resetState();
		// Clearing the flag here gives every new gesture an unset flag, whichever path reset the
		// state.
		mSloppyGesture = false;
	}

	public float getRotationDegreesDelta()
	{
		// The result is the previous angle minus the current one: previous (1,0) is 0 rad and
		// current (0,1) is π/2, giving −π/2, which converts to −90 degrees.
		var diffRadians = Java.Lang.Math.Atan2(mPrevFingerDiffY, mPrevFingerDiffX) -
		                  Java.Lang.Math.Atan2(mCurrFingerDiffY, mCurrFingerDiffX);
		return (float)(diffRadians * 180 / Math.PI);
	}
	protected virtual void OnRotate(RotateGestureEventArgs e)
	{
		Rotate?.Invoke(this, e);
	}

	protected virtual void OnRotateBegin(RotateGestureEventArgs e)
	{
		RotateBegin?.Invoke(this, e);
	}

	protected virtual void OnRotateEnd(RotateGestureEventArgs e)
	{
		RotateEnd?.Invoke(this, e);
	}

}
