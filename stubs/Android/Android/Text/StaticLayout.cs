// Stand-in for the Android platform on this machine: a layout whose lines are broken once, at its creation: at each newline, and between words where a line would be wider than the layout.
namespace Android.Text;

public class StaticLayout : Layout
{
    private readonly List<string> lines = new();

    // includepad (extra room for accents above the first and below the last line) is not added: the lines keep the font's ascent and descent.
    public StaticLayout(string source, TextPaint paint, int width, Alignment align, float spacingmult, float spacingadd, bool includepad)
        : base(source, paint, width, align, spacingmult, spacingadd)
    {
        foreach (var paragraph in source.Split('\n'))
        {
            var line = string.Empty;
            foreach (var word in paragraph.Split(' '))
            {
                var candidate = line.Length == 0 ? word : line + " " + word;
                // Widths are compared in whole pixels, as the layout's width is.
                if (line.Length > 0 && System.Math.Floor(paint.MeasureText(candidate)) > width)
                {
                    lines.Add(line);
                    candidate = word;
                }

                line = candidate;
            }

            lines.Add(line);
        }
    }

    internal override IReadOnlyList<string> Lines => lines;
}
