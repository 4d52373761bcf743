// Stand-in for the Android platform on this machine: an animation a view runs; it starts at once and ends its duration later on the main looper (the host draws no frames between).
using Android.OS;

namespace Android.Views.Animations;

public abstract class Animation : Java.Lang.Object
{
    public event EventHandler<AnimationStartEventArgs> AnimationStart;

    public event EventHandler<AnimationEndEventArgs> AnimationEnd;

    public long Duration { get; set; }

    internal void Run()
    {
        AnimationStart?.Invoke(this, new AnimationStartEventArgs());
        new Handler(Looper.MainLooper).PostDelayed(() => AnimationEnd?.Invoke(this, new AnimationEndEventArgs()), Duration);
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
