// Stand-in for the Android platform on this machine: how to draw (colour, style, stroke, text size and face, smoothing), held as a SkiaSharp paint and font.
using SkiaSharp;

namespace Android.Graphics;

public class Paint : Java.Lang.Object
{
    private Typeface typeface = Typeface.Default;

    public Paint()
    {
    }

    public Paint(PaintFlags flags)
    {
        AntiAlias = flags.HasFlag(PaintFlags.AntiAlias);
        FilterBitmap = flags.HasFlag(PaintFlags.FilterBitmap);
    }

    internal SKPaint Native { get; } = new();

    internal SKFont Font { get; } = new() { Edging = SKFontEdging.Alias };

    // How bitmaps drawn with this paint are sampled: smoothed when FilterBitmap is set, nearest pixel otherwise.
    internal SKSamplingOptions Sampling => FilterBitmap ? new SKSamplingOptions(SKFilterMode.Linear) : default;

    public Color Color
    {
        get => new((int)(uint)Native.Color);
        set => Native.Color = new SKColor((uint)value.ToArgb());
    }

    public int Alpha => Color.A;

    public bool AntiAlias
    {
        get => Native.IsAntialias;
        set
        {
            Native.IsAntialias = value;
            Font.Edging = value ? SKFontEdging.Antialias : SKFontEdging.Alias;
        }
    }

    public bool FilterBitmap { get; set; }

    public float StrokeWidth
    {
        get => Native.StrokeWidth;
        set => Native.StrokeWidth = value;
    }

    public float TextSize
    {
        get => Font.Size;
        set => Font.Size = value;
    }

    public bool UnderlineText { get; set; }

    public Typeface Typeface
    {
        get => typeface;
        set
        {
            typeface = value;
            Font.Typeface = value.Native;
        }
    }

    public void SetStyle(Style style) => Native.Style = style.Native;

    public float MeasureText(string text) => Font.MeasureText(text, Native);

    // Distance from the baseline to the top of the tallest glyphs: negative, as above the baseline.
    public float Ascent() => Font.Metrics.Ascent;

    public float Descent() => Font.Metrics.Descent;

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            Native.Dispose();
            Font.Dispose();
        }

        base.Dispose(disposing);
    }

    public sealed class Style : Java.Lang.Object
    {
        private Style(SKPaintStyle native)
        {
            Native = native;
        }

        internal SKPaintStyle Native { get; }

        public static Style Fill { get; } = new(SKPaintStyle.Fill);

        public static Style Stroke { get; } = new(SKPaintStyle.Stroke);
    }
}
