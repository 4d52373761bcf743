// Stand-in for the Android platform on this machine: text laid out in lines of a given width, drawn line under line from the top left.
using Android.Graphics;

namespace Android.Text;

public abstract class Layout : Java.Lang.Object
{
    private readonly TextPaint paint;
    private readonly float spacingMult;
    private readonly float spacingAdd;

    protected Layout(string text, TextPaint paint, int width, Alignment align, float spacingMult, float spacingAdd)
    {
        this.paint = paint;
        this.spacingMult = spacingMult;
        this.spacingAdd = spacingAdd;
    }

    internal abstract IReadOnlyList<string> Lines { get; }

    // Each line's height is the font's (descent - ascent) times spacingMult plus spacingAdd; the first baseline sits at -ascent.
    public void Draw(Canvas canvas)
    {
        var lineHeight = (paint.Descent() - paint.Ascent()) * spacingMult + spacingAdd;
        for (var i = 0; i < Lines.Count; i++)
        {
            canvas.DrawText(Lines[i], 0, i * lineHeight - paint.Ascent(), paint);
        }
    }

    public sealed class Alignment : Java.Lang.Object
    {
        private Alignment()
        {
        }

        // Lines start at the left edge (left-to-right text).
        public static Alignment AlignNormal { get; } = new();
    }
}
