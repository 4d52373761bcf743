// Stand-in for the Android platform on this machine: thrown when an intent names an activity the manifest does not declare.
namespace Android.Content;

public class ActivityNotFoundException : Java.Lang.Throwable
{
    public ActivityNotFoundException(string message) : base(message)
    {
    }
}
