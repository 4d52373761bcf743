// Stand-in for Google Play services tasks on this machine (not served): an asynchronous request's outcome, and the listener told when it completes.
namespace Android.Gms.Tasks;

public abstract class Task : Java.Lang.Object
{
    public abstract bool IsSuccessful { get; }

    public abstract Java.Lang.Object GetResult(Java.Lang.Class exceptionType);
}

public interface IOnCompleteListener
{
    void OnComplete(Task task);
}
