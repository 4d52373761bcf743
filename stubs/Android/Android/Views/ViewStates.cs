// Stand-in for the Android platform on this machine: whether a view shows, keeps its room hidden, or is gone.
namespace Android.Views;

public enum ViewStates
{
    Visible = 0,
    Invisible = 4,
    Gone = 8,
}
