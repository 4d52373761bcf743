// Stand-in for the Android platform on this machine: how a window's soft keyboard shows (its state) and how the window makes room for it (its adjustment).
namespace Android.Views;

[Flags]
public enum SoftInput
{
    StateUnspecified = 0,
    StateUnchanged = 1,
    StateHidden = 2,
    StateAlwaysHidden = 3,
    StateVisible = 4,
    StateAlwaysVisible = 5,
    AdjustResize = 16,
    AdjustPan = 32,
    AdjustNothing = 48,
}
