/*
 * Draws one circle per page of a bound ViewPager's adapter along a horizontal or vertical line,
 * with a filled circle marking the current page, and turns touches on itself into page changes.
 * Setting ViewPager registers the indicator as the pager's page-change listener. The pager's
 * callbacks then update currentPage, pageOffset, snapPage and scrollState, which OnDraw reads, and
 * each callback is forwarded to an optional user listener. Drags beyond the paging slop become
 * fake drags on the pager, and taps in the outer thirds step one page. The current page survives
 * state saving through CircleSavedState.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using AndroidX.Core.Content;
using AndroidX.Core.View;
using AndroidX.ViewPager.Widget;
using Java.Interop;
using WidgetOrientation = Android.Widget.Orientation;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Utils
{
    /// <summary>
    /// Draws circles (one for each view). The current view position is filled and
    /// others are only stroked.
    /// </summary>
    public class CirclePageIndicator : View, IPageIndicator, ViewPager.IOnPageChangeListener
    {
        /// <summary>
        /// Holds an Android Widget Orientation value as an int; only Horizontal or Vertical pass
        /// the property setter.
        /// </summary>
        private int _orientation;
        /// <summary>
        /// Paint for the marker circle of the current page.
        /// </summary>
        private readonly Paint paintFill = new Paint(PaintFlags.AntiAlias);
        /// <summary>
        /// Paint for the inside of every page circle.
        /// </summary>
        private readonly Paint paintPageFill = new Paint(PaintFlags.AntiAlias);
        private readonly Paint paintStroke = new Paint(PaintFlags.AntiAlias);
        /// <summary>
        /// Distance a finger must move before a touch counts as a drag; it stays 0 in edit mode.
        /// </summary>
        private readonly int touchSlop;
        /// <summary>
        /// -1 means no pointer is being tracked yet.
        /// </summary>
        private int activePointerId = -1;
        private bool _centered;
        private float _radius;
        private bool _snap;
        /// <summary>
        /// Page reported by the pager, either the leftmost visible page while scrolling or the
        /// selected page.
        /// </summary>
        private int currentPage;
        private bool isDragging;
        private float lastMotionX = -1;
        private ViewPager.IOnPageChangeListener listener;
        /// <summary>
        /// Fraction (0 to 1) scrolled from currentPage toward the next page, used only when not
        /// snapping.
        /// </summary>
        private float pageOffset;
        private int scrollState;
        /// <summary>
        /// Page the marker sits on in snap mode; it changes only on selection or restore, never
        /// mid-scroll.
        /// </summary>
        private int snapPage;
        private ViewPager viewPager;

        /// <summary>
        /// Used by the Android runtime when it wraps an existing Java view object.
        /// </summary>
        protected CirclePageIndicator(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// The default style attribute lets a theme supply the indicator's look.
        /// </summary>
        public CirclePageIndicator(Context context, IAttributeSet? attrs = null)
            : this(context, attrs, Resource.Attribute.vpiCirclePageIndicatorStyle)
        {
        }

        public CirclePageIndicator(Context? context, IAttributeSet? attrs, int defStyleAttr)
            : this(context, attrs, defStyleAttr, 0)
        {
        }

        public CirclePageIndicator(Context? context, IAttributeSet? attrs, int defStyleAttr, int defStyleRes)
            : base(context, attrs, defStyleAttr, defStyleRes)
        {
            // In the layout designer the constructor stops here, so the paints keep their defaults
            // and no resources are read.
            if (IsInEditMode)
            {
                return;
            }

            //Load defaults from resources
            var defaultPageColor = ContextCompat.GetColor(context, Resource.Color.default_circle_indicator_page_color);
            // Each value read from resources is only a fallback; XML or style attributes read
            // below take precedence.
            var defaultFillColor = ContextCompat.GetColor(context, Resource.Color.default_circle_indicator_fill_color);
            var defaultOrientation = Resources.GetInteger(Resource.Integer.default_circle_indicator_orientation);
            var defaultStrokeColor = ContextCompat.GetColor(context, Resource.Color.default_circle_indicator_stroke_color);
            var defaultStrokeWidth = Resources.GetDimension(Resource.Dimension.default_circle_indicator_stroke_width);
            var defaultRadius = Resources.GetDimension(Resource.Dimension.default_circle_indicator_radius);
            var defaultCentered = Resources.GetBoolean(Resource.Boolean.default_circle_indicator_centered);
            var defaultSnap = Resources.GetBoolean(Resource.Boolean.default_circle_indicator_snap);

            //Retrieve styles attributes
            using (TypedArray typedArray = context.ObtainStyledAttributes(attrs, Resource.Styleable.CirclePageIndicator, defStyleAttr, defStyleRes))
            {
                // Attributes are resolved from the XML attributes first, then the given default
                // style attribute and style resource, then these defaults.
                _centered = typedArray.GetBoolean(Resource.Styleable.CirclePageIndicator_centered, defaultCentered);
                _orientation = typedArray.GetInt(Resource.Styleable.CirclePageIndicator_android_orientation, defaultOrientation);
                paintPageFill.SetStyle(Paint.Style.Fill);
                paintPageFill.Color = typedArray.GetColor(Resource.Styleable.CirclePageIndicator_pageColor, defaultPageColor);
                paintStroke.SetStyle(Paint.Style.Stroke);
                paintStroke.Color = typedArray.GetColor(Resource.Styleable.CirclePageIndicator_strokeColor, defaultStrokeColor);
                // The stroke width also sets how far the page fill is shrunk inside the outline in
                // OnDraw.
                paintStroke.StrokeWidth = typedArray.GetDimension(Resource.Styleable.CirclePageIndicator_strokeWidth, defaultStrokeWidth);
                paintFill.SetStyle(Paint.Style.Fill);
                paintFill.Color = typedArray.GetColor(Resource.Styleable.CirclePageIndicator_fillColor, defaultFillColor);
                _radius = typedArray.GetDimension(Resource.Styleable.CirclePageIndicator_radius, defaultRadius);
                _snap = typedArray.GetBoolean(Resource.Styleable.CirclePageIndicator_snap, defaultSnap);

                var background = typedArray.GetDrawable(Resource.Styleable.CirclePageIndicator_android_background);
                if (background != null)
                {
                    // Applied only when the styled attributes define a background, so otherwise
                    // the view keeps its own.
                    ViewCompat.SetBackground(this, background);
                }

                // The typed array is recycled inside the using block, so it is returned to the
                // pool before it is disposed.
                typedArray.Recycle();
            }

            var configuration = ViewConfiguration.Get(context);
            // The paging slop is used rather than the ordinary touch slop, so a drag here starts
            // at the same distance a ViewPager uses.
            touchSlop = configuration!.ScaledPagingTouchSlop;
        }

        /// <summary>
        /// Gets or sets if indicator circles should be horizontally centered.
        /// </summary>
        public bool Centered
        {
            get => _centered;
            set
            {
                _centered = value;
                // Setters that change only appearance call Invalidate to redraw; the measured size
                // is unaffected.
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the color of page icons.
        /// </summary>
        public Color PageColor
        {
            get => paintPageFill.Color;
            set
            {
                paintPageFill.Color = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the color of the fill icon.
        /// </summary>
        public Color FillColor
        {
            get => paintFill.Color;
            set
            {
                paintFill.Color = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the orientation.
        /// </summary>
        public int Orientation
        {
            get => _orientation;

            set
            {
                if (value == (int)WidgetOrientation.Horizontal || value == (int)WidgetOrientation.Vertical)
                {
                    _orientation = value;
                    // Orientation swaps which measure spec gets the long size, so a new layout
                    // pass is needed and not only a redraw.
                    RequestLayout();
                }
                else
                {
                    // Any value other than the two orientations is rejected and the current one is
                    // kept.
                    throw new Java.Lang.IllegalArgumentException("Orientation must be either HORIZONTAL or VERTICAL");
                }
            }
        }

        /// <summary>
        /// Gets to set the color of the icon stroke.
        /// </summary>
        public Color StrokeColor
        {
            get => paintStroke.Color;
            set
            {
                paintStroke.Color = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the stroke with of the icons.
        /// </summary>
        public float StrokeWidth
        {
            get => paintStroke.StrokeWidth;
            set
            {
                paintStroke.StrokeWidth = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the icon radius.
        /// </summary>
        public float Radius
        {
            get => _radius;
            set
            {
                _radius = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets whether view should updated page position immediatly (true) or on a settle state. Default is false.
        /// </summary>
        public bool Snap
        {
            get => _snap;
            set
            {
                _snap = value;
                Invalidate();
            }
        }

        /// <summary>
        /// <see cref="ViewPager.OnPageChangeListener.OnPageScrollStateChanged"/>
        /// </summary>
        public void OnPageScrollStateChanged(int state)
        {
            // The stored state decides in OnPageSelected whether a selection may move the marker
            // at once.
            scrollState = state;

            // Each pager callback is forwarded after the indicator updates itself, so a user
            // listener still receives events.
            listener?.OnPageScrollStateChanged(state);
        }

        /// <summary>
        /// <see cref="ViewPager.OnPageChangeListener.OnPageScrolled"/>
        /// </summary>
        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {
            // Continuous scroll updates move the marker smoothly in non-snap mode; the redraw
            // reads both values.
            currentPage = position;
            pageOffset = positionOffset;
            Invalidate();

            listener?.OnPageScrolled(position, positionOffset, positionOffsetPixels);
        }

        /// <summary>
        /// <see cref="ViewPager.OnPageChangeListener.OnPageSelected"/>
        /// </summary>
        public void OnPageSelected(int position)
        {
            // While the user is scrolling in non-snap mode, OnPageScrolled drives the marker, so a
            // selection only moves it when snapping or when the pager is idle.
            if (Snap || scrollState == ViewPager.ScrollStateIdle)
            {
                currentPage = position;
                snapPage = position;
                Invalidate();
            }

            listener?.OnPageSelected(position);
        }

        /// <summary>
        /// On draw hook.
        /// </summary>
        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            // Nothing is drawn until a pager is bound.
            if (viewPager == null)
            {
                return;
            }

            // The count is read from the adapter on every draw, so adapter changes show up on the
            // next redraw.
            var count = viewPager.Adapter!.Count;
            if (count == 0)
            {
                return;
            }

            if (currentPage >= count)
            {
                // If the adapter has shrunk below the stored page, the setter moves both the pager
                // and the indicator to the last page and redraws; this frame draws nothing.
                CurrentItem = count - 1;
                return;
            }

            // The long side is the one the circles are laid out along: the width when horizontal,
            // the height when vertical.
            var longSize = Orientation == (int)WidgetOrientation.Horizontal ? base.Width : base.Height;
            int paddingLeft, paddingRight, paddingTop;

            if (Orientation == (int)WidgetOrientation.Horizontal)
            {
                paddingLeft = PaddingLeft;
                paddingRight = PaddingRight;
                paddingTop = PaddingTop;
            }
            else
            {
                // In vertical mode the paddings are renamed so the loop below can treat both
                // orientations alike: top and bottom bound the long axis, and left becomes the
                // cross-axis offset.
                paddingLeft = PaddingTop;
                paddingRight = PaddingBottom;
                paddingTop = PaddingLeft;
            }

            // dY is the cross-axis center and dPosition the long-axis center of the first circle,
            // each one radius in from the padding.
            var dY = paddingTop + Radius;
            var dPosition = paddingLeft + Radius;
            if (Centered)
            {
                // Circle centers are 3 * Radius apart, so this shifts the run toward the middle:
                // width 400, no padding, radius 10, 4 pages gives dPosition 10 + 200 - 60 = 150
                // and centers at 150, 180, 210, 240.
                dPosition += (longSize - paddingLeft - paddingRight) / 2.0f - count * (3 * Radius) / 2.0f;
            }

            // Draw stroked circles
            var strokeOffset = Radius;
            if (paintStroke.StrokeWidth > 0)
            {
                // Insetting by half the stroke width keeps the page fill inside the outline:
                // radius 10 and stroke 2 give a fill radius of 9, and the stroke drawn at radius
                // 10 covers 9 to 11.
                strokeOffset -= paintStroke.StrokeWidth / 2.0f;
            }

            for (int iLoop = 0; iLoop < count; iLoop++)
            {
                var dX = dPosition + iLoop * 3 * Radius;
                float cx = dX, cy = dY;

                // The same long-axis and cross-axis positions are turned into x and y here;
                // vertical mode only swaps them.
                if (Orientation == (int)WidgetOrientation.Horizontal)
                {
                    cx = dX;
                    cy = dY;
                }
                else
                {
                    cx = dY;
                    cy = dX;
                }

                // Only paint fill if not completely transparent
                if (paintPageFill.Alpha > 0)
                {
                    canvas.DrawCircle(cx, cy, strokeOffset, paintPageFill);
                }

                // Only paint stroke if a stroke width was non-zero
                if (strokeOffset != Radius)
                {
                    // strokeOffset differs from Radius only when the stroke width is positive, so
                    // a zero width draws no outline.
                    canvas.DrawCircle(cx, cy, Radius, paintStroke);
                }
            }

            // Draw the filled circle according to the current scroll
            float cW = Snap ? snapPage : currentPage;
            if (!Snap)
            {
                // Without snap the marker slides between pages: page 1 with offset 0.5 gives 1.5,
                // which is 45 px past dPosition for radius 10.
                cW += pageOffset;
            }

            var cW0 = cW * 3 * Radius;
            // The marker is drawn last, on top of the page circles, with the full radius.
            if (Orientation == (int)WidgetOrientation.Horizontal)
            {
                canvas.DrawCircle(dPosition + cW0, dY, Radius, paintFill);
            }
            else
            {
                canvas.DrawCircle(dY, dPosition + cW0, Radius, paintFill);
            }
        }

        /// <summary>
        /// On touch event hook <see cref="View.OnTouchEvent"/>.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent? ev)
        {
            // If the base view consumes the event, the indicator does no paging of its own.
            if (base.OnTouchEvent(ev))
            {
                return true;
            }

            // The getter checks the bound pager; an empty adapter leaves the touch unhandled.
            if (ViewPager == null || ViewPager.Adapter!.Count == 0)
            {
                return false;
            }

            // Masking drops the pointer index bits, so secondary pointers arrive as PointerDown or
            // PointerUp.
            var action = ev!.Action & MotionEventActions.Mask;
            int pointerIndex;

            switch (action)
            {
                case MotionEventActions.Down:
                    // A new gesture starts by tracking the first pointer and its x position.
                    activePointerId = ev.GetPointerId(0);
                    lastMotionX = ev.GetX();
                    break;

                case MotionEventActions.Move:
                    // Moves are measured for the tracked pointer only, so a second finger does not
                    // cause jumps.
                    pointerIndex = ev.FindPointerIndex(activePointerId);
                    var x = ev.GetX(pointerIndex);
                    var deltaX = x - lastMotionX;

                    // Once the slop is exceeded, dragging stays on until Up or Cancel, even if
                    // later moves are smaller.
                    if (!isDragging && Java.Lang.Math.Abs(deltaX) > touchSlop)
                    {
                        isDragging = true;
                    }

                    if (isDragging)
                    {
                        // lastMotionX advances only while dragging, so the movement before the
                        // slop was passed is never sent to the pager.
                        lastMotionX = x;
                        // A fake drag is reused if one is running or started here; FakeDragBy is
                        // called only when one is active.
                        if (viewPager.IsFakeDragging || viewPager.BeginFakeDrag())
                        {
                            viewPager.FakeDragBy(deltaX);
                        }
                    }

                    break;

                case MotionEventActions.Cancel:
                case MotionEventActions.Up:
                    // A gesture that never became a drag is treated as a tap on one side of the
                    // view.
                    if (!isDragging)
                    {
                        var count = viewPager.Adapter!.Count;
                        var width = Width;
                        var halfWidth = width / 2f;
                        // With width 600 the tap zones are x < 200 for the previous page and x >
                        // 400 for the next; the middle third does nothing.
                        var sixthWidth = width / 6f;

                        if (currentPage > 0 && ev.GetX() < halfWidth - sixthWidth)
                        {
                            // A cancelled gesture is still consumed, but it does not change the
                            // page.
                            if (action != MotionEventActions.Cancel)
                            {
                                viewPager.CurrentItem = currentPage - 1;
                            }

                            return true;
                        }

                        // No step is taken past the last page, or before the first in the check
                        // above.
                        if (currentPage < count - 1 && ev.GetX() > halfWidth + sixthWidth)
                        {
                            if (action != MotionEventActions.Cancel)
                            {
                                viewPager.CurrentItem = currentPage + 1;
                            }

                            return true;
                        }
                    }

                    // Drag state is cleared and any fake drag is finished, so the pager can settle
                    // on a page.
                    isDragging = false;
                    if (ViewPager.IsFakeDragging)
                    {
                        ViewPager.EndFakeDrag();
                    }

                    break;

                case MotionEventActions.PointerDown:
                    {
                        // The newest finger takes over tracking, and its position becomes the base
                        // for the next move.
                        var index = ev.ActionIndex;
                        lastMotionX = ev.GetX(index);
                        activePointerId = ev.GetPointerId(index);
                        break;
                    }

                case MotionEventActions.PointerUp:
                    var pointerIndex2 = ev.ActionIndex;
                    if (ev.GetPointerId(pointerIndex2) == activePointerId)
                    {
                        // When the tracked finger lifts, tracking moves to the other of the first
                        // two pointers.
                        var newPointerIndex = pointerIndex2 == 0 ? 1 : 0;
                        activePointerId = ev.GetPointerId(newPointerIndex);
                    }

                    // The base x is refreshed from whichever pointer is now tracked, so the next
                    // move does not register the jump between fingers.
                    lastMotionX = ev.GetX(ev.FindPointerIndex(activePointerId));
                    break;
            }

            return true;
        }

        /// <summary>
        /// OnMeasure hook <see cref="View.OnMeasure"/>.
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // The long side follows the page count and the short side the circle diameter;
            // orientation picks which spec is which.
            if (Orientation == (int)WidgetOrientation.Horizontal)
            {
                SetMeasuredDimension(MeasureLong(widthMeasureSpec), MeasureShort(heightMeasureSpec));
            }
            else
            {
                SetMeasuredDimension(MeasureShort(widthMeasureSpec), MeasureLong(heightMeasureSpec));
            }
        }

        private int MeasureLong(int measureSpec)
        {
            var result = 0;
            var specMode = View.MeasureSpec.GetMode(measureSpec);
            var specSize = View.MeasureSpec.GetSize(measureSpec);

            // Without a bound pager there is no count, so the given size is used as is.
            if (specMode == MeasureSpecMode.Exactly || ViewPager == null)
            {
                result = specSize;
            }
            else
            {
                // Calculate the width according the views count
                var count = ViewPager.Adapter!.Count;
                // Width for count circles with one radius between each, plus padding and 1 px: 4
                // pages, radius 10, no padding gives 80 + 30 + 1 = 111.
                result = (int)(PaddingLeft + PaddingRight + count * 2 * Radius + (count - 1) * Radius + 1);

                // Respect AT_MOST value if that was what is called for by measureSpec
                if (specMode == MeasureSpecMode.AtMost)
                {
                    // AT_MOST only clamps; UNSPECIFIED keeps the computed size.
                    result = Java.Lang.Math.Min(result, specSize);
                }
            }

            return result;
        }

        private int MeasureShort(int measureSpec)
        {
            var result = 0;
            var specMode = View.MeasureSpec.GetMode(measureSpec);
            var specSize = View.MeasureSpec.GetSize(measureSpec);

            // Outside EXACTLY the size is one diameter plus padding plus 1 px, so radius 10 with
            // no padding gives 21.
            if (specMode == MeasureSpecMode.Exactly)
            {
                result = specSize;
            }
            else
            {
                // Measure the height
                result = (int)(2 * Radius + PaddingTop + PaddingBottom + 1);

                // Respect AT_MOST value if that was what is called for by measureSpec
                if (specMode == MeasureSpecMode.AtMost)
                {
                    result = Java.Lang.Math.Min(result, specSize);
                }
            }

            return result;
        }

        /// <summary>
        /// On restore instance state hook <see cref="View.OnRestoreInstanceState"/>.
        /// </summary>
        protected override void OnRestoreInstanceState(IParcelable? state)
        {
            // The state is assumed to be the type written by OnSaveInstanceState below.
            var savedState = (CircleSavedState)state!;
            base.OnRestoreInstanceState(savedState.SuperState);
            currentPage = savedState.CurrentPage;
            // Only one page is saved, so both the live and snapped markers restart from it; the
            // pager's own position is not changed here.
            snapPage = savedState.CurrentPage;
            RequestLayout();
        }

        /// <summary>
        /// On save instance state back up hook <see cref="View.OnSaveInstanceState"/>.
        /// </summary>
        protected override IParcelable OnSaveInstanceState()
        {
            var superState = base.OnSaveInstanceState();
            // Only the current page is stored on top of the base view state.
            var savedState = new CircleSavedState(superState) { CurrentPage = currentPage };
            return savedState;
        }

        /// <summary>
        /// Saved view state.
        /// </summary>
        public class CircleSavedState : BaseSavedState
        {
            /// <summary>
            /// Exported as the static CREATOR field that Android's Parcelable mechanism looks up to
            /// rebuild this state.
            /// </summary>
            [ExportField("CREATOR")]
            public static CircleSavedStateCreator InitializeCreator()
            {
                return new CircleSavedStateCreator();
            }

            public CircleSavedState(IParcelable? superState)
                : base(superState)
            {
            }

            /// <summary>
            /// Reads the base state first, then CurrentPage, matching the order WriteToParcel uses.
            /// </summary>
            private CircleSavedState(Parcel parcel)
                : base(parcel)
            {
                CurrentPage = parcel.ReadInt();
            }

            public int CurrentPage { get; set; }

            public override void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
            {
                // The base state must be written first so the parcel constructor can read the
                // fields back in the same order.
                base.WriteToParcel(dest, flags);
                dest.WriteInt(CurrentPage);
            }

            public class CircleSavedStateCreator : Java.Lang.Object, IParcelableCreator
            {
                public Java.Lang.Object CreateFromParcel(Parcel? source)
                {
                    return new CircleSavedState(source);
                }

                public Java.Lang.Object[] NewArray(int size)
                {
                    // The array is created as CircleSavedState so it has the concrete element type
                    // even though it is returned as Java objects.
                    Java.Lang.Object[] result = new CircleSavedState[size];
                    return result;
                }
            }
        }

        /// <summary>
        /// ViewPager instance.
        /// </summary>
        public ViewPager ViewPager
        {
            get => viewPager;

            set
            {
                // Rebinding the same pager does nothing, so its listener is not added twice.
                if (viewPager == value)
                {
                    return;
                }

                // The old pager stops sending callbacks here before the new one is attached.
                viewPager?.RemoveOnPageChangeListener(this);

                // A pager without an adapter is rejected because OnDraw and measuring read the
                // adapter's count.
                if (value.Adapter == null)
                {
                    throw new Java.Lang.IllegalStateException("ViewPager does not have adapter instance");
                }

                viewPager = value;
                viewPager.AddOnPageChangeListener(this);
                // Only a redraw is requested; the size measured earlier is not recomputed.
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets current selected item position.
        /// </summary>
        public int CurrentItem
        {
            get => currentPage;

            set
            {
                // Selecting a page requires a bound pager.
                if (viewPager == null)
                {
                    throw new Java.Lang.IllegalStateException("ViewPager has not been bound");
                }

                // The pager is moved first, and the local page is then set directly so the marker
                // does not wait for the pager's callbacks.
                viewPager.CurrentItem = value;
                currentPage = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Assign a new on page change listener.
        /// </summary>
        /// <param name="listener">ViewPager.OnPageChangeListener listener instance</param>
        public void SetOnPageChangeListener(ViewPager.IOnPageChangeListener listener)
        {
            // Only one listener is kept; a new call replaces the previous one, and null stops
            // forwarding.
            this.listener = listener;
        }

        /// <summary>
        /// Notify page view that data set changed.
        /// </summary>
        public void NotifyDataSetChanged()
        {
            // Redrawing is enough because OnDraw reads the adapter count each time.
            Invalidate();
        }
    }
}
