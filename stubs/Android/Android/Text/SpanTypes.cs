// Stand-in for the Android platform on this machine: how a span set on a range of text behaves when text is inserted at its ends.
namespace Android.Text;

public enum SpanTypes
{
    ExclusiveExclusive = 33,
}
