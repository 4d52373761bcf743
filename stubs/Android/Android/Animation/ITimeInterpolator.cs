// Stand-in for the Android platform on this machine: maps an animation's elapsed fraction (0 to 1) to the fraction of its change shown.
namespace Android.Animation;

public interface ITimeInterpolator
{
    float GetInterpolation(float input);
}
