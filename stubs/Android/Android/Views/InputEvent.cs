// Stand-in for the Android platform on this machine: an input event and a key's, as the app's web view client delegate names them; the host types text into fields, it sends no key events.
namespace Android.Views;

public abstract class InputEvent : Java.Lang.Object
{
}

public class KeyEvent : InputEvent
{
}
