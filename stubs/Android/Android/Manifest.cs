// Stand-in for the Android platform on this machine: the platform's permission names.
namespace Android;

public static class Manifest
{
    /// <summary>
    /// Only seven of the platform's permission names; Android's Manifest.Permission defines many
    /// more.
    /// </summary>
    public static class Permission
    {
        public const string Camera = "android.permission.CAMERA";
        public const string PostNotifications = "android.permission.POST_NOTIFICATIONS";
        public const string ReadContacts = "android.permission.READ_CONTACTS";
        public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
        public const string ReadMediaImages = "android.permission.READ_MEDIA_IMAGES";
        public const string ReadMediaVideo = "android.permission.READ_MEDIA_VIDEO";
        public const string ReadMediaVisualUserSelected = "android.permission.READ_MEDIA_VISUAL_USER_SELECTED";
    }
}
