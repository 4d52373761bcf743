/*
 * Works out which media-read permissions apply to the running Android version and whether media
 * access is already held. GetPermissionsToRequest picks the list by API level and media type, and
 * CheckPermissions tests one representative permission per level. RequestPermissions and
 * RequestCameraPermission remove the permissions already granted, then pass the rest to an
 * ActivityResultLauncher, which reports the result later.
 */
using Android;
using Android.Content.PM;
using Android.OS;
using AndroidX.Activity.Result;
using AndroidX.Core.Content;
using Java.Lang;

namespace Postcard.Mobile.Client.Sydatia.Android.Helpers.Permission;

using Permission = global::Android.Content.PM.Permission;

#nullable enable
public static class PermissionsRequestHelper
{
    public static string[] GetPermissionsToRequest(MediaType mediaType)
    {
        // Only Android 14+
        if (global::Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.UpsideDownCake)
        {
            return mediaType switch
            {
                MediaType.Images => [Manifest.Permission.ReadMediaImages, Manifest.Permission.ReadMediaVisualUserSelected],
                MediaType.Videos => [Manifest.Permission.ReadMediaVideo, Manifest.Permission.ReadMediaVisualUserSelected],
                MediaType.Both => [Manifest.Permission.ReadMediaImages, Manifest.Permission.ReadMediaVideo, Manifest.Permission.ReadMediaVisualUserSelected],
                _ => []
            };
        }

        // Only Android 13
        if (global::Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.Tiramisu)
        {
            return mediaType switch
            {
                MediaType.Images => [Manifest.Permission.ReadMediaImages],
                MediaType.Videos => [Manifest.Permission.ReadMediaVideo],
                MediaType.Both => [Manifest.Permission.ReadMediaImages, Manifest.Permission.ReadMediaVideo],
                _ => []
            };
        }

        // Below API 33, one storage permission covers every media type, so mediaType is ignored.
        return [Manifest.Permission.ReadExternalStorage];
    }

    public static Permission CheckPermissions(global::Android.App.Activity activity, MediaType mediaType)
    {
        // Only Android 14+
        if (global::Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.UpsideDownCake)
        {
            // On API 34 and above, only this one permission is tested, so mediaType has no effect
            // on the result.
            if (ContextCompat.CheckSelfPermission(activity, Manifest.Permission.ReadMediaVisualUserSelected) == Permission.Granted)
                return Permission.Granted;

            return Permission.Denied;
        }

        // Only Android 13
        if (global::Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.Tiramisu)
        {
            var specific = mediaType switch
            {
                MediaType.Images => Manifest.Permission.ReadMediaImages,
                MediaType.Videos => Manifest.Permission.ReadMediaVideo,
                MediaType.Both => Manifest.Permission.ReadMediaImages,
                _ => null
            };

            // An unknown media type gives null and so reports Denied.
            if (!string.IsNullOrEmpty(specific) && ContextCompat.CheckSelfPermission(activity, specific) == Permission.Granted)
                return Permission.Granted;

            return Permission.Denied;
        }

        return ContextCompat.CheckSelfPermission(activity, Manifest.Permission.ReadExternalStorage) == Permission.Granted
            ? Permission.Granted : Permission.Denied;
    }

    // Generic RequestPermissions
    public static void RequestPermissions(global::Android.App.Activity activity, MediaType mediaType, ActivityResultLauncher launcher)
    {
        // Worked case on API 33 with Both where images are already granted: only ReadMediaVideo is
        // launched.
        var permissions = GetPermissionsToRequest(mediaType)
            .Where(permission => ContextCompat.CheckSelfPermission(activity, permission) != Permission.Granted)
            .ToArray();

        // When nothing is left to request, the launcher is not called and no result callback
        // fires, so the caller must handle the case where everything is already granted.
        if (permissions.Length > 0)
        {
            launcher.Launch(permissions);
        }
    }

    // Camera Permission
    public static void RequestCameraPermission(global::Android.App.Activity activity, ActivityResultLauncher launcher)
    {
        var permissions = new[] { Manifest.Permission.Camera }
            .Where(permission => ContextCompat.CheckSelfPermission(activity, permission) != Permission.Granted)
            .ToArray();

        if (permissions.Length > 0)
        {
            launcher.Launch(permissions);
        }
    }

    public enum MediaType
    {
        Images,
        Videos,
        Both
    }
}
