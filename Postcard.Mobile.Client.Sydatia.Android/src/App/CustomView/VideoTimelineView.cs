/*
 * Tracks two handle positions as fractions of the view's width and draws them over a translucent
 * band between them. SetVideoPath reads the duration and resets the handles to 0 and 1. A touch
 * picks a handle on Down, moves it on Move while raising that handle's change event, and lets it
 * go on Up or Cancel. StartTime and EndTime scale the duration by the two fractions.
 */
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Postcard.Mobile.Client.Sydatia.Android.App.CustomView;

/// <summary>
/// The timeline of a video with a left and a right handle that a finger drags to choose the part
/// to keep; progresses go from 0 (the start of the video) to 1 (its end).
/// </summary>
public class VideoTimelineView : View
{
    // How close to a handle (in pixels) a finger takes it.
    private const float HandleTouchWidth = 48;

    private readonly Paint _handlePaint = new() { Color = Color.White };
    /// <summary>
    /// White at alpha 64 of 255, so the band shows what lies beneath it.
    /// </summary>
    private readonly Paint _selectionPaint = new() { Color = new Color(255, 255, 255, 64) };
    private bool _draggingLeft;
    private bool _draggingRight;
    /// <summary>
    /// Zero until SetVideoPath, so StartTime and EndTime are zero before then.
    /// </summary>
    private TimeSpan _duration;

    public VideoTimelineView(Context context) : base(context)
    {
    }

    public VideoTimelineView(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    protected VideoTimelineView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    public event EventHandler<ProgressChangeEventArgs>? LeftProgressChanged;

    public event EventHandler<ProgressChangeEventArgs>? RightProgressChanged;

    public float LeftProgress { get; private set; }

    public float RightProgress { get; private set; } = 1;

    /// <summary>
    /// With a 20 s video and LeftProgress 0.25, StartTime is 5 s.
    /// </summary>
    public TimeSpan StartTime => _duration * LeftProgress;

    public TimeSpan EndTime => _duration * RightProgress;

    public void SetVideoPath(string path)
    {
        using var retriever = new MediaMetadataRetriever();
        retriever.SetDataSource(path);
        // The metadata is a count of milliseconds as text. When it is missing, the duration is
        // zero.
        _duration = TimeSpan.FromMilliseconds(long.Parse(retriever.ExtractMetadata(MetadataKey.Duration) ?? "0"));
        LeftProgress = 0;
        RightProgress = 1;
        Invalidate();
    }

    public void Destroy()
    {
        // Drops every subscriber, so later drags raise no event.
        LeftProgressChanged = null;
        RightProgressChanged = null;
    }

    public override bool OnTouchEvent(MotionEvent? e)
    {
        if (e is null || Width <= 0)
        {
            return false;
        }

        // Clamped to the view. With Width 1000, a finger at x 1200 gives 1 and one at x -30 gives
        // 0.
        var progress = Math.Clamp(e.GetX() / Width, 0f, 1f);
        switch (e.ActionMasked)
        {
            case MotionEventActions.Down:
                // A Down within 48 px of a handle takes it, and the left handle wins when both are
                // in reach. With Width 1000 and LeftProgress 0.2, the left handle sits at 200, so
                // a touch at 240 takes it.
                _draggingLeft = Math.Abs(e.GetX() - LeftProgress * Width) <= HandleTouchWidth;
                _draggingRight = !_draggingLeft && Math.Abs(e.GetX() - RightProgress * Width) <= HandleTouchWidth;
                // A Down away from both handles returns false, so the view gets no more of that
                // gesture.
                return _draggingLeft || _draggingRight;
            case MotionEventActions.Move when _draggingLeft:
                // The left handle stops at the right one, and equal values leave an empty
                // selection.
                LeftProgress = Math.Min(progress, RightProgress);
                LeftProgressChanged?.Invoke(this, new ProgressChangeEventArgs(LeftProgress));
                Invalidate();
                return true;
            case MotionEventActions.Move when _draggingRight:
                RightProgress = Math.Max(progress, LeftProgress);
                RightProgressChanged?.Invoke(this, new ProgressChangeEventArgs(RightProgress));
                Invalidate();
                return true;
            case MotionEventActions.Up:
            case MotionEventActions.Cancel:
                _draggingLeft = _draggingRight = false;
                return true;
        }

        return false;
    }

    protected override void OnDraw(Canvas canvas)
    {
        base.OnDraw(canvas);
        var left = LeftProgress * Width;
        var right = RightProgress * Width;
        canvas.DrawRect(left, 0, right, Height, _selectionPaint);
        // Each handle is a 4 px bar drawn just inside the band's edge.
        canvas.DrawRect(left, 0, left + 4, Height, _handlePaint);
        canvas.DrawRect(right - 4, 0, right, Height, _handlePaint);
    }

    public class ProgressChangeEventArgs : EventArgs
    {
        public ProgressChangeEventArgs(float progress)
        {
            Progress = progress;
        }

        public float Progress { get; }
    }
}
