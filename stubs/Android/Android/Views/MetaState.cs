// Stand-in for the Android platform on this machine: the modifier keys held during an event; the host holds none, so it passes 0.
namespace Android.Views;

[Flags]
public enum MetaState
{
}
