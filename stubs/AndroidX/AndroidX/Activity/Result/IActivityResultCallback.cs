// Stand-in for AndroidX on this machine: what hears the answer to a launcher's request (the contract's output: a Uri, a Boolean, a map of permissions...).
namespace AndroidX.Activity.Result;

public interface IActivityResultCallback
{
    void OnActivityResult(Java.Lang.Object result);
}
