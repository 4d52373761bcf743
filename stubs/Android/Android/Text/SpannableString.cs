// Stand-in for the Android platform on this machine: a fixed text carrying spans, each over a range of it (a clickable link, say); the host reads the spans to click one.
using System.Collections;
using Java.Lang;

namespace Android.Text;

public class SpannableString : Java.Lang.Object, ISpanned
{
    private readonly string text;
    private readonly List<Span> spans = new();

    public SpannableString(string source)
    {
        text = source ?? string.Empty;
    }

    // The spans in the order they were set.
    internal IReadOnlyList<Span> Spans => spans;

    // Sets what over [start, end); setting an object that is already a span of this text moves it.
    public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
    {
        if (end < start)
        {
            throw new IndexOutOfBoundsException($"setSpan ({start} ... {end}) has end before start");
        }

        if (start < 0)
        {
            throw new IndexOutOfBoundsException($"setSpan ({start} ... {end}) starts before 0");
        }

        if (end > text.Length)
        {
            throw new IndexOutOfBoundsException($"setSpan ({start} ... {end}) ends beyond length {text.Length}");
        }

        spans.RemoveAll(span => span.What == what);
        spans.Add(new Span(what, start, end, flags));
    }

    public IEnumerator<char> GetEnumerator() => text.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    public override string ToString() => text;

    internal sealed record Span(Java.Lang.Object What, int Start, int End, SpanTypes Flags);
}
