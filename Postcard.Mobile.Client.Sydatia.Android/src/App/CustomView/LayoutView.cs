/*
 * Draws a list of rectangles whose left and top edges are given as fractions of the padded content
 * area. Each rectangle is filled and then outlined. The fill color, stroke color and stroke width
 * come from the LayoutView styleable attributes, and built-in defaults apply when they are
 * missing. UpdatePainters turns those values into the two Paint objects OnDraw uses. OnSizeChanged
 * records the content size that OnDraw scales by. Setting RectF triggers a redraw. Every
 * constructor calls InitView, and those that receive attributes read them before painters are
 * built.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Postcard.Mobile.Client.Sydatia.Core.Models;

namespace Postcard.Mobile.Client.Sydatia.Android.App.CustomView;

public class LayoutView : View
{
    private ColorStateList _fillColor;
    private Paint _fillPaint;
    /// <summary>
    /// Content height in pixels, which is the view height minus top and bottom padding. It stays 0
    /// until the first size change.
    /// </summary>
    private int _height;
    /// <summary>
    /// Each RectF holds fractions of the content size, not pixels.
    /// </summary>
    private List<RectF> _rectF;
    private ColorStateList _strokeColor;
    private Paint _strokePaint;
    /// <summary>
    /// Without attributes this stays 0, which Android draws as a one-pixel hairline.
    /// </summary>
    private int _strokeWidth;
    private int _width;

    /// <summary>
    /// The Theme.AntiFlashWhite value is used directly as an ARGB color.
    /// </summary>
    private readonly Color _defaultFillColor = new((int)Theme.AntiFlashWhite);
    private readonly Color _defaultStrokeColor = Color.White;
    private readonly int _defaultStrokeWidth = 1;

    protected LayoutView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
        InitView();
        UpdatePainters();
    }

    public LayoutView(Context context) : base(context)
    {
        InitView();
        UpdatePainters();
    }

    public LayoutView(Context context, IAttributeSet attrs) : base(context, attrs)
    {
        InitView();
        InitAttrs(attrs);
        UpdatePainters();
    }

    public LayoutView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
    {
        InitView();
        InitAttrs(attrs);
        UpdatePainters();
    }

    public LayoutView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs,
        defStyleAttr, defStyleRes)
    {
        InitView();
        InitAttrs(attrs);
        UpdatePainters();
    }

    /// <summary>
    /// Assigning a new list redraws the view. Changing the items of the current list does not
    /// redraw it.
    /// </summary>
    public List<RectF> RectF
    {
        get => _rectF;
        set
        {
            _rectF = value;
            Invalidate();
        }
    }

    private void InitAttrs(IAttributeSet attrs)
    {
        // GetDimensionPixelSize converts dp or sp values to pixels and falls back to 1 when
        // strokeWidth is not set.
        var ta = Context.Theme.ObtainStyledAttributes(attrs, Resource.Styleable.LayoutView, 0, 0);
        _strokeColor = ta.GetColorStateList(Resource.Styleable.LayoutView_strokeColor);
        _fillColor = ta.GetColorStateList(Resource.Styleable.LayoutView_fillColor);
        _strokeWidth = ta.GetDimensionPixelSize(Resource.Styleable.LayoutView_strokeWidth, _defaultStrokeWidth);
        ta.Recycle();
    }

    private void UpdatePainters()
    {
        // GetColorForState picks the color for the view's current drawable state, such as pressed
        // or focused, and falls back to the default.
        var fillColor = _fillColor == null
            ? new Color((int)_defaultFillColor)
            : new Color(_fillColor.GetColorForState(GetDrawableState(), (int)_defaultFillColor));
        var strokeColor = _strokeColor == null
            ? new Color((int)_defaultStrokeColor)
            : new Color(_strokeColor.GetColorForState(GetDrawableState(), (int)_defaultStrokeColor));
        _fillPaint = new Paint(PaintFlags.AntiAlias) { Color = fillColor };
        _fillPaint.SetStyle(Paint.Style.Fill);
        _strokePaint = new Paint(PaintFlags.AntiAlias) { Color = strokeColor, StrokeWidth = _strokeWidth };
        _strokePaint.SetStyle(Paint.Style.Stroke);
    }

    private void InitView()
    {
        Focusable = true;
        Clickable = true;
        // Starts with an empty list so OnDraw can enumerate it before any rectangles are assigned.
        if (RectF == null) RectF = new List<RectF>();
    }


    /// <summary>
    /// Left and top are padding plus fraction times content size, while right and bottom scale the
    /// full Width and Height. With Width 200, side padding 10 and a rect from 0.5 to 1, the left
    /// edge is 10 + 0.5 × 180 = 100 and the right edge is 200.
    /// </summary>
    protected override void OnDraw(Canvas canvas)
    {
        var hpadding = PaddingStart;
        var vpadding = PaddingTop;
        foreach (var rectF in RectF)
        {
            canvas.DrawRect(
                hpadding + rectF.Left * _width,
                vpadding + rectF.Top * _height,
                rectF.Right * Width,
                rectF.Bottom * Height,
                _fillPaint);

            // The outline is drawn after the fill, so it stays visible on top of it.
            canvas.DrawRect(
                hpadding + rectF.Left * _width,
                vpadding + rectF.Top * _height,
                rectF.Right * Width,
                rectF.Bottom * Height,
                _strokePaint);
        }
    }

    protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
    {
        var xPad = PaddingStart + PaddingEnd;
        var yPad = PaddingTop + PaddingBottom;
        // With h = 100 and top and bottom padding of 8 each, _height becomes 84.
        _height = h - yPad;
        _width = w - xPad;
        base.OnSizeChanged(w, h, oldw, oldh);
    }
}
