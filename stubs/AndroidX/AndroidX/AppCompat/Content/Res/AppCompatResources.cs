// Stand-in for AndroidX on this machine: resources read the same way on every Android version.
using Android.Content;
using Android.Graphics.Drawables;

namespace AndroidX.AppCompat.Content.Res;

public static class AppCompatResources
{
    public static Drawable GetDrawable(Context context, int resId) => context.GetDrawable(resId);
}
