/*
 * A round color swatch view: a filled circle with an outlined ring, drawn from three settable
 * properties and measured as a square. Each property setter stores its value and calls Invalidate,
 * so the next OnDraw repaints with the new values. OnMeasure makes the view square, and OnDraw
 * relies on that by taking its center and radius from the width alone.
 */
using System;
using Android.Views;
using Color = Android.Graphics.Color;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard.Text.Picker;

public class CircleColorView : global::Android.Views.View
{
    /// <summary>
    /// Constructor used by the Android runtime when it wraps an existing Java-side instance of the
    /// view.
    /// </summary>
    protected CircleColorView(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    public CircleColorView(global::Android.Content.Context context) : base(context)
    {
    }

    public CircleColorView(global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs) : base(context, attrs)
    {
    }

    public CircleColorView(global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
    {
    }

    public CircleColorView(global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
    {
    }

    private Color _fillColor = Color.White;
    public Color FillColor
    {
        get => _fillColor;
        set
        {
            _fillColor = value;
            // Invalidate schedules a redraw, so a new color shows up without the caller doing
            // anything more.
            Invalidate();
        }
    }

    private Color _strokeColor = Color.Black;
    public Color StrokeColor
    {
        get => _strokeColor;
        set
        {
            _strokeColor = value;
            Invalidate();
        }
    }

    /// <summary>
    /// The stroke width is in pixels and is also used to pull the ring inward in OnDraw.
    /// </summary>
    private int _strokeWidth = 15;
    public int StrokeWidth
    {
        get => _strokeWidth;
        set
        {
            _strokeWidth = value;
            Invalidate();
        }
    }

    protected override void OnDraw(global::Android.Graphics.Canvas canvas)
    {
        using var strokePaint = new global::Android.Graphics.Paint(global::Android.Graphics.PaintFlags.AntiAlias)
        {
            Color = StrokeColor,
            StrokeWidth = StrokeWidth
        };

        using var fillPaint = new global::Android.Graphics.Paint(global::Android.Graphics.PaintFlags.AntiAlias)
        {
            Color = FillColor
        };

        strokePaint.SetStyle(global::Android.Graphics.Paint.Style.Stroke);
        fillPaint.SetStyle(global::Android.Graphics.Paint.Style.Fill);

        // Half the width is used for the center x, the center y and the radius, so the height is
        // not read here. This works because OnMeasure always sets equal sides.
        var width = Width / 2;
        canvas.DrawCircle(width, width, width, fillPaint);
        // A stroke is centered on its path, so the radius shrinks by half the stroke width to keep
        // the ring inside the view. For example, a width of 150 with a stroke of 15 gives center
        // 75 and a ring radius of 75 - 7 = 68, using integer division.
        canvas.DrawCircle(width, width, width - StrokeWidth / 2, strokePaint);
    }

    protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
    {
        var widthMode = MeasureSpec.GetMode(widthMeasureSpec);
        var heightMode = MeasureSpec.GetMode(heightMeasureSpec);

        var maxWidth = MeasureSpec.GetSize(widthMeasureSpec);
        var maxHeight = MeasureSpec.GetSize(heightMeasureSpec);

        // A size of 150 is used unless the parent demands an exact size. An AtMost limit is not
        // applied here.
        var desiredWidth = 150;
        if (widthMode == MeasureSpecMode.Exactly)
        {
            desiredWidth = maxWidth;
        }

        var desiredHeight = 150;
        if (heightMode == MeasureSpecMode.Exactly)
        {
            desiredHeight = maxHeight;
        }

        // The smaller side wins, keeping the view square. For example, an exact width of 200 with
        // a non-exact height gives min(200, 150) = 150 for both sides.
        var desiredSize = Math.Min(desiredWidth, desiredHeight);
        SetMeasuredDimension(desiredSize, desiredSize);
    }
}
