/*
 * Checks one runtime permission and, if it is not granted, requests it at once with the given
 * request code. The caller learns the user's answer through the activity's permission result
 * callback for that code.
 */
using Android.App;
using Android.Content.PM;
using AndroidX.AppCompat.App;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using Microsoft.Maui.ApplicationModel;

namespace Postcard.Mobile.Client.Sydatia.Android.Helpers.Permission;

using Permission = global::Android.Content.PM.Permission;

public static class PermissionsChecker
{
    public static PermissionStatus CheckPermission(Activity activity, string permission, int requestCode)
    {
        if (ContextCompat.CheckSelfPermission(activity, permission) != Permission.Granted)
        {
            activity.RequestPermissions(new[] { permission }, requestCode);
            // Denied is returned while the request is still pending.
            return PermissionStatus.Denied;
        }
        return PermissionStatus.Granted;
    }
}
