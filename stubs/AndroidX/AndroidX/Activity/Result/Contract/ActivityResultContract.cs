// Stand-in for AndroidX on this machine: how a request is started (an intent started for a result, or a permission request) and how its answer becomes the output the callback gets.
using Android.Content;
using Android.Content.PM;

namespace AndroidX.Activity.Result.Contract;

public abstract class ActivityResultContract : Java.Lang.Object
{
    // Starts the request from the activity under the registry's request code.
    internal virtual void Launch(Android.App.Activity activity, int requestCode, object input)
        => activity.StartActivityForResult(CreateIntent(activity, input), requestCode);

    internal virtual Intent CreateIntent(Context context, object input) => throw new NotSupportedException();

    // The output known without starting anything, or null.
    internal virtual Java.Lang.Object GetSynchronousResult(Context context, object input) => null;

    internal virtual Java.Lang.Object ParseResult(int resultCode, Intent intent) => null;

    internal virtual Java.Lang.Object ParseResult(string[] permissions, Permission[] grantResults) => null;
}
