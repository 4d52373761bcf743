// Stand-in for the Android platform on this machine: a view that keeps its properties, is measured, laid out, drawn and touched when the host asks, and raises its events.
using System.ComponentModel;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Util;

namespace Android.Views;

// Views tell ReactiveUI's bindings of their changes through INotifyPropertyChanged, as its Android observers learn them from the widgets' listeners.
public partial class View : Java.Lang.Object, INotifyPropertyChanged
{
    public const int NoId = -1;

    private static int lastGeneratedId;
    private Color? backgroundColor;
    private bool willNotDraw;
    private ViewGroup.LayoutParams layoutParameters;
    private EventHandler click;
    private ViewStates visibility = ViewStates.Visible;
    private bool enabled = true;

    protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    public View(Context context)
    {
        Context = context;
    }

    public View(Context context, IAttributeSet attrs) : this(context)
    {
    }

    public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context)
    {
    }

    public View(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context)
    {
    }

    public event EventHandler Click
    {
        add
        {
            click += value;
            Clickable = true;
        }
        remove => click -= value;
    }

    public event PropertyChangedEventHandler PropertyChanged;

    public event EventHandler<TouchEventArgs> Touch;

    public event EventHandler<LayoutChangeEventArgs> LayoutChange;

    public Context Context { get; }

    public Resources Resources => Context?.Resources ?? Resources.System;

    public int Id { get; set; } = NoId;

    public bool Enabled
    {
        get => enabled;
        set => SetAndNotify(ref enabled, value);
    }

    public Graphics.Drawables.Drawable Background { get; set; }

    public ColorStateList BackgroundTintList { get; set; }

    public bool FocusableInTouchMode { get; set; }

    // A layout editor previews views; the host never does.
    public bool IsInEditMode => false;

    public int PaddingLeft { get; private set; }

    public int PaddingTop { get; private set; }

    public int PaddingRight { get; private set; }

    public int PaddingBottom { get; private set; }

    public ViewStates Visibility
    {
        get => visibility;
        set => SetAndNotify(ref visibility, value);
    }

    public bool Clickable { get; set; }

    public bool SaveEnabled { get; set; } = true;

    public IViewParent Parent { get; internal set; }

    // Setting them asks for a new layout pass.
    public ViewGroup.LayoutParams LayoutParameters
    {
        get => layoutParameters;
        set
        {
            layoutParameters = value;
            RequestLayout();
        }
    }

    public bool IsLayoutRequested { get; private set; }

    public int Left { get; private set; }

    public int Top { get; private set; }

    public int Right { get; private set; }

    public int Bottom { get; private set; }

    public int Width => Right - Left;

    public int Height => Bottom - Top;

    public int MeasuredWidth { get; private set; }

    public int MeasuredHeight { get; private set; }

    public void StartAnimation(Animations.Animation animation) => animation.Run(this);

    // Inflates the layout into root (attached to it when given).
    public static View Inflate(Context context, int resource, ViewGroup root) => LayoutInflater.From(context).Inflate(resource, root);

    // This view if it has the id, else the first of its descendants that has it.
    public View FindViewById(int id) => FindViewTraversal(id);

    public T FindViewById<T>(int id) where T : View => FindViewTraversal(id) as T;

    internal virtual View FindViewTraversal(int id) => id == Id ? this : null;

    // Sets the field and raises PropertyChanged when the value changed.
    protected void SetAndNotify<T>(ref T field, T value, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
    {
        if (EqualityComparer<T>.Default.Equals(field, value))
        {
            return;
        }

        field = value;
        OnPropertyChanged(propertyName);
    }

    protected void OnPropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

    // Ids from 1 up, for views made in code.
    public static int GenerateViewId() => Interlocked.Increment(ref lastGeneratedId);

    public virtual void SetBackgroundColor(Color color) => backgroundColor = color;

    // A view that will not draw is not asked to OnDraw (its children still draw).
    public void SetWillNotDraw(bool willNotDraw) => this.willNotDraw = willNotDraw;

    // Asks for a redraw: the window's next traversal draws it.
    public void Invalidate()
    {
        if (IsAttachedToWindow)
        {
            ViewTreeObserver.ScheduleTraversal(false);
        }
    }

    // Marks this view and its parents for the host's next layout pass.
    public void RequestLayout()
    {
        IsLayoutRequested = true;
        Parent?.RequestLayout();
    }

    public bool PerformClick()
    {
        if (click == null)
        {
            return false;
        }

        click(this, EventArgs.Empty);
        return true;
    }

    public void Measure(int widthMeasureSpec, int heightMeasureSpec) => OnMeasure(widthMeasureSpec, heightMeasureSpec);

    // By default a view takes the size it is offered (none when the offer is unspecified).
    protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        => SetMeasuredDimension(DefaultSize(widthMeasureSpec), DefaultSize(heightMeasureSpec));

    protected void SetMeasuredDimension(int measuredWidth, int measuredHeight)
    {
        MeasuredWidth = measuredWidth;
        MeasuredHeight = measuredHeight;
    }

    // Places the view at (l, t, r, b) in its parent; OnLayout and the LayoutChange handlers run when the place changed or a layout was asked for.
    public void Layout(int l, int t, int r, int b)
    {
        int oldLeft = Left, oldTop = Top, oldRight = Right, oldBottom = Bottom;
        var changed = l != oldLeft || t != oldTop || r != oldRight || b != oldBottom;
        Left = l;
        Top = t;
        Right = r;
        Bottom = b;
        if (r - l != oldRight - oldLeft || b - t != oldBottom - oldTop)
        {
            OnSizeChanged(r - l, b - t, oldRight - oldLeft, oldBottom - oldTop);
        }

        if (!changed && !IsLayoutRequested)
        {
            return;
        }

        IsLayoutRequested = false;
        OnLayout(changed, l, t, r, b);
        LayoutChange?.Invoke(this, new LayoutChangeEventArgs(l, t, r, b, oldLeft, oldTop, oldRight, oldBottom));
    }

    protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom)
    {
    }

    protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh)
    {
    }

    // Draws the background colour, then the view's own content, then its children; the canvas's origin is the view's top left.
    public void Draw(Canvas canvas)
    {
        if (backgroundColor is { } color)
        {
            canvas.DrawColor(color);
        }

        if (!willNotDraw)
        {
            OnDraw(canvas);
        }

        DispatchDraw(canvas);
    }

    // The host keeps no state across a recreation, so nothing asks a view to save or restore it.
    protected virtual OS.IParcelable OnSaveInstanceState() => AbsSavedState.EmptyState;

    protected virtual void OnRestoreInstanceState(OS.IParcelable state)
    {
    }

    protected virtual void OnDraw(Canvas canvas)
    {
    }

    protected virtual void DispatchDraw(Canvas canvas)
    {
    }

    // An enabled view's Touch handlers see the event first; if none handles it, OnTouchEvent does.
    public virtual bool DispatchTouchEvent(MotionEvent e)
    {
        if (Enabled && Touch != null)
        {
            var args = new TouchEventArgs(true, e);
            Touch(this, args);
            if (args.Handled)
            {
                return true;
            }
        }

        return OnTouchEvent(e);
    }

    // A clickable view takes the whole gesture and, when enabled, is clicked as the finger lifts.
    public virtual bool OnTouchEvent(MotionEvent e)
    {
        if (!Clickable)
        {
            return false;
        }

        if (Enabled && e.ActionMasked == MotionEventActions.Up)
        {
            PerformClick();
        }

        return true;
    }

    private static int DefaultSize(int measureSpec)
        => MeasureSpec.GetMode(measureSpec) == MeasureSpecMode.Unspecified ? 0 : MeasureSpec.GetSize(measureSpec);

    public class BaseSavedState : AbsSavedState
    {
        public BaseSavedState(OS.IParcelable superState) : base(superState)
        {
        }

        public BaseSavedState(OS.Parcel source) : base(source)
        {
        }
    }

    public class TouchEventArgs : EventArgs
    {
        public TouchEventArgs(bool handled, MotionEvent e)
        {
            Handled = handled;
            Event = e;
        }

        public bool Handled { get; set; }

        public MotionEvent Event { get; }
    }

    public class LayoutChangeEventArgs : EventArgs
    {
        public LayoutChangeEventArgs(int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
            OldLeft = oldLeft;
            OldTop = oldTop;
            OldRight = oldRight;
            OldBottom = oldBottom;
        }

        public int Left { get; }

        public int Top { get; }

        public int Right { get; }

        public int Bottom { get; }

        public int OldLeft { get; }

        public int OldTop { get; }

        public int OldRight { get; }

        public int OldBottom { get; }
    }

    // A size and a mode packed in one int: the mode in the top two bits.
    public static class MeasureSpec
    {
        private const int ModeMask = unchecked((int)0xC0000000);

        public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => (size & ~ModeMask) | ((int)mode & ModeMask);

        public static MeasureSpecMode GetMode(int measureSpec) => (MeasureSpecMode)(measureSpec & ModeMask);

        public static int GetSize(int measureSpec) => measureSpec & ~ModeMask;
    }
}
