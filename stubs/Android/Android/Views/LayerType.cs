// Stand-in for the Android platform on this machine: the kind of offscreen layer a view draws into.
namespace Android.Views;

public enum LayerType
{
    None = 0,
    Software = 1,
    Hardware = 2,
}
