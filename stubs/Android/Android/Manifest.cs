// Stand-in for the Android platform on this machine: the platform's permission names.
namespace Android;

public static class Manifest
{
    public static class Permission
    {
        public const string PostNotifications = "android.permission.POST_NOTIFICATIONS";
    }
}
