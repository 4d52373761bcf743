// Stand-in for the Android platform on this machine: the movement of a text view whose links a touch clicks; the text is not laid out here, so the host clicks a link through the spans of the view's text.
namespace Android.Text.Method;

public class LinkMovementMethod : Java.Lang.Object, IMovementMethod
{
    private static LinkMovementMethod instance;

    public static IMovementMethod Instance => instance ??= new LinkMovementMethod();
}
