// Stand-in for the Android platform on this machine: an animation a view runs. It is given its view's size, then starts at once with its transformation at the start, and ends its duration later on the main looper with its transformation at the end (the host draws no frames between).
using Android.OS;

namespace Android.Views.Animations;

public abstract class Animation : Java.Lang.Object
{
    public event EventHandler<AnimationStartEventArgs> AnimationStart;

    public event EventHandler<AnimationEndEventArgs> AnimationEnd;

    public long Duration { get; set; }

    // Eases in and out, as an animation does unless given another interpolator.
    internal IInterpolator Interpolator { get; } = new AccelerateDecelerateInterpolator();

    // The transformation at the animation's last applied moment.
    internal Transformation Transformation { get; } = new();

    // The sizes of the view and of its parent, before the animation starts.
    public virtual void Initialize(int width, int height, int parentWidth, int parentHeight)
    {
    }

    // Sets t for the interpolated time (0 at the start, 1 at the end).
    protected virtual void ApplyTransformation(float interpolatedTime, Transformation t)
    {
    }

    internal void Run(View view)
    {
        var parent = view.Parent as View;
        Initialize(view.Width, view.Height, parent?.Width ?? 0, parent?.Height ?? 0);
        Transform(0f);
        AnimationStart?.Invoke(this, new AnimationStartEventArgs());
        new Handler(Looper.MainLooper).PostDelayed(() =>
        {
            Transform(1f);
            AnimationEnd?.Invoke(this, new AnimationEndEventArgs());
        }, Duration);
    }

    private void Transform(float elapsed)
    {
        Transformation.Clear();
        ApplyTransformation(Interpolator.GetInterpolation(elapsed), Transformation);
    }

    public class AnimationEndEventArgs : EventArgs
    {
    }

    public class AnimationRepeatEventArgs : EventArgs
    {
    }

    public class AnimationStartEventArgs : EventArgs
    {
    }
}

public class AlphaAnimation : Animation
{
    public AlphaAnimation(float fromAlpha, float toAlpha)
    {
        FromAlpha = fromAlpha;
        ToAlpha = toAlpha;
    }

    public float FromAlpha { get; }

    public float ToAlpha { get; }
}
