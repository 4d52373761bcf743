// Stand-in for the Android platform on this machine: a message of a handler's queue, as the app's web view client delegate names it (the main looper here runs actions, not messages).
namespace Android.OS;

public sealed class Message : Java.Lang.Object
{
}
