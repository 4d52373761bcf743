// Stand-in for the Android platform on this machine: an animation; none runs here, so only the data types of its start, repeat and end events stand.
namespace Android.Views.Animations;

public abstract class Animation : Java.Lang.Object
{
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
