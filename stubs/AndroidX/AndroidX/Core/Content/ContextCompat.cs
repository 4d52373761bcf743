// Stand-in for AndroidX on this machine: resource and permission lookups that work on every Android version.
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;

namespace AndroidX.Core.Content;

public static class ContextCompat
{
    public static int GetColor(Context context, int id) => context.Resources.GetColor(id);

    public static ColorStateList GetColorStateList(Context context, int id) => new(context.Resources.GetColor(id));

    public static Permission CheckSelfPermission(Context context, string permission) => context.CheckSelfPermission(permission);
}
