// Stand-in for the Android platform on this machine: the interpolator of view animations; an animation eases in and out.
namespace Android.Views.Animations;

public interface IInterpolator : Android.Animation.ITimeInterpolator
{
}

public class AccelerateDecelerateInterpolator : Java.Lang.Object, IInterpolator
{
    public float GetInterpolation(float input) => (float)(System.Math.Cos((input + 1) * System.Math.PI) / 2.0) + 0.5f;
}
