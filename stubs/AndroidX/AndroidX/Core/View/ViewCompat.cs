// Stand-in for AndroidX on this machine: view helpers that work on every Android version.
using Android.Graphics.Drawables;

namespace AndroidX.Core.View;

public static class ViewCompat
{
    public static void SetBackground(Android.Views.View view, Drawable background) => view.Background = background;
}
