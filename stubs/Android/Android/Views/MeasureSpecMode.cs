// Stand-in for the Android platform on this machine: how a parent bounds the size it offers a child (the top two bits of a measure spec).
namespace Android.Views;

public enum MeasureSpecMode
{
    Unspecified = 0,
    Exactly = 0x40000000,
    AtMost = unchecked((int)0x80000000),
}
