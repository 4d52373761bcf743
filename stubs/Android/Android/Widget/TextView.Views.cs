// Stand-in for the Android platform on this machine: a text view's input filters (every text set goes through them), typeface, text size, hint and one text colour.
using Android.Graphics;
using Android.Text;
using Android.Util;

namespace Android.Widget;

public partial class TextView
{
    private IInputFilter[] filters = Array.Empty<IInputFilter>();

    public Typeface Typeface { get; private set; } = Typeface.Default;

    // In pixels.
    internal float TextSize { get; private set; }

    public string Hint { get; set; }

    public void SetFilters(IInputFilter[] filters) => this.filters = filters ?? Array.Empty<IInputFilter>();

    // A style asked for that the face does not have is taken from the family, as Android does.
    public void SetTypeface(Typeface tf, TypefaceStyle style) => Typeface = style == TypefaceStyle.Normal ? tf : (tf ?? Typeface.Default).WithStyle(style);

    // Text scales as the screen's density does; the screen has 160 dots an inch a density unit.
    public void SetTextSize(ComplexUnitType unit, float size)
    {
        var density = Resources.DisplayMetrics.Density;
        TextSize = unit switch
        {
            ComplexUnitType.Dip or ComplexUnitType.Sp => size * density,
            ComplexUnitType.Pt => size * 160 * density / 72,
            ComplexUnitType.In => size * 160 * density,
            ComplexUnitType.Mm => size * 160 * density / 25.4f,
            _ => size,
        };
    }

    public void SetTextColor(Color color) => TextColors = new Content.Res.ColorStateList(color);

    // As TextView.setText does, the whole text goes through each filter in turn, as if put over an empty text.
    private Java.Lang.ICharSequence Filter(Java.Lang.ICharSequence text)
    {
        foreach (var filter in filters)
        {
            text = filter.FilterFormatted(text, 0, text.ToString().Length, new SpannableString(string.Empty), 0, 0) ?? text;
        }

        return text;
    }
}
