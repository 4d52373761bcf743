// Stand-in for AndroidX on this machine: starts a registered contract with its input; the answer goes to the callback it was registered with.
namespace AndroidX.Activity.Result;

public abstract class ActivityResultLauncher : Java.Lang.Object
{
    public void Launch(Java.Lang.Object input) => LaunchInput(input);

    // Android turns a string array (the permissions for RequestMultiplePermissions) into a Java object implicitly; the stand-in's Java.Lang.Object has no such conversion.
    public void Launch(string[] input) => LaunchInput(input);

    internal abstract void LaunchInput(object input);
}
