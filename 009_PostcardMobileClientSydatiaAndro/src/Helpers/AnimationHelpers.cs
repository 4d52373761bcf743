using Android.Views.Animations;

namespace Postcard.Mobile.Client.Sydatia.Android.Helpers;

/// <summary>
/// The animations the views of the app run.
/// </summary>
public static class AnimationHelpers
{
    public static Animation FadeInAnimation(long duration) => new AlphaAnimation(0f, 1f) { Duration = duration };

    public static Animation FadeOutAnimation(long duration) => new AlphaAnimation(1f, 0f) { Duration = duration };
}
