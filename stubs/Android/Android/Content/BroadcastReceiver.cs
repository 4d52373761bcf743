// Stand-in for the Android platform on this machine: receives the intents the host delivers to it.
namespace Android.Content;

public abstract class BroadcastReceiver : Java.Lang.Object
{
    public abstract void OnReceive(Context context, Intent intent);
}
