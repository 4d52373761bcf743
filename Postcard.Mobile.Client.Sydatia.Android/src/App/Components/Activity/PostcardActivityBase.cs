/*
 * Base activity that forwards permission results to the MAUI platform helpers and tracks whether
 * the activity is currently resumed.
 */
using Android.Content.PM;
using Android.Runtime;
using Microsoft.Maui.ApplicationModel;
using ReactiveUI.AndroidX;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Components.Activity;

public abstract class PostcardActivityBase : ReactiveAppCompatActivity {

    private bool isResume = false;

    public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) {
        Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        base.OnRequestPermissionsResult(requestCode, permissions, grantResults);

    }

    protected override void OnResume() {
        base.OnResume();
        isResume = true;
    }

    protected override void OnPause() {
        base.OnPause();
        isResume = false;
    }

    /// <summary>
    /// Runs the action only between OnResume and OnPause. A null action, or a paused activity,
    /// means nothing happens and the action is not queued.
    /// </summary>
    protected void ExecuteIfIsOnResume(Action action) {
        if (isResume && action != null) {
            action();
        }
    }
}
