// Stand-in for the Android platform on this machine: the phone's camera, photo picker and contact picker. An intent for them opens over the app (its front activity pauses and stops) and waits, with the activity and request code that started it, for the person's answer through the host; the answer comes back to that activity's OnActivityResult as an app activity's result does.
using Android.Content;
using Android.Provider;

namespace Android.App;

public static partial class ActivityThread
{
    private static readonly string[] PhoneActions = { MediaStore.ActionImageCapture, MediaStore.ActionVideoCapture, MediaStore.ActionPickImages, Intent.ActionPick };

    private static Request pending;

    // The camera or picker intent the app opened, waiting for the person's answer; null when none is open.
    public static Intent PendingRequest => pending is { } request && request.Application == Application && (request.Caller == null || stack.Contains(request.Caller)) ? request.Intent : null;

    // The person's answer to the open camera or picker: it closes, and after the current message the app comes back to the front, its caller first getting the result it asked for.
    public static void Answer(Result resultCode, Intent data)
    {
        if (PendingRequest == null)
        {
            throw new InvalidOperationException("Neither the camera nor a picker is open.");
        }

        var request = pending;
        pending = null;
        Post(() =>
        {
            var top = TopActivity;
            top?.PerformRestartIfStopped();
            if (request.Caller != null && request.RequestCode >= 0 && stack.Contains(request.Caller))
            {
                request.Caller.PerformActivityResult(request.RequestCode, resultCode, data);
            }

            top?.PerformResume();
        });
    }

    // Whether the phone has something that takes the action (its camera, its photo picker, its contact picker).
    internal static bool Answers(string action) => PhoneActions.Contains(action);

    // Keeps an intent for the camera or a picker as the open request; false for any other intent.
    private static bool KeepRequest(Intent intent, Activity caller, int requestCode)
    {
        if (intent.Component != null || !Answers(intent.Action))
        {
            return false;
        }

        pending = new Request(intent, caller, requestCode, Application);
        var top = TopActivity;
        top?.PerformPause();
        top?.PerformStop();
        return true;
    }

    private sealed record Request(Intent Intent, Activity Caller, int RequestCode, Application Application);
}
