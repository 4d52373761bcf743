// Stand-in for Glide on this machine: how a loaded image replaces what the view showed (a cross-fade).
namespace Bumptech.Glide.Load.Resource.Drawable;

public sealed class DrawableTransitionOptions : Java.Lang.Object
{
    private DrawableTransitionOptions()
    {
    }

    public static DrawableTransitionOptions WithCrossFade() => new();
}
