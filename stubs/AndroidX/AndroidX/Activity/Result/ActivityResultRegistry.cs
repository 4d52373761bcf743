// Stand-in for AndroidX on this machine: an activity's waiting requests, each under a request code of its own above the 16 bits an app's own codes use; the activity hands it the results and permission answers that are theirs.
using Android.Content;
using Android.Content.PM;
using Android.OS;
using AndroidX.Activity.Result.Contract;

namespace AndroidX.Activity.Result;

internal sealed class ActivityResultRegistry
{
    private readonly Dictionary<int, Entry> entries = new();
    private int lastRequestCode = 0xFFFF;

    // once: the entry goes after its first answer.
    internal int Register(ActivityResultContract contract, Action<Java.Lang.Object> deliver, bool once)
    {
        var requestCode = ++lastRequestCode;
        entries[requestCode] = new Entry(contract, deliver, once);
        return requestCode;
    }

    // An answer known at once is still given after the current message, as AndroidX posts it.
    internal void Launch(Android.App.Activity activity, int requestCode, object input)
    {
        var contract = entries[requestCode].Contract;
        if (contract.GetSynchronousResult(activity, input) is { } output)
        {
            new Handler(Looper.MainLooper).Post(() => Deliver(requestCode, _ => output));
            return;
        }

        contract.Launch(activity, requestCode, input);
    }

    internal bool DispatchResult(int requestCode, Android.App.Result resultCode, Intent data)
        => Deliver(requestCode, contract => contract.ParseResult((int)resultCode, data));

    internal bool DispatchPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        => Deliver(requestCode, contract => contract.ParseResult(permissions, grantResults));

    private bool Deliver(int requestCode, Func<ActivityResultContract, Java.Lang.Object> output)
    {
        if (!entries.TryGetValue(requestCode, out var entry))
        {
            return false;
        }

        if (entry.Once)
        {
            entries.Remove(requestCode);
        }

        entry.Deliver(output(entry.Contract));
        return true;
    }

    private sealed record Entry(ActivityResultContract Contract, Action<Java.Lang.Object> Deliver, bool Once);
}
