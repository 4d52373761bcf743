// Stand-in for the Android platform on this machine: a short message over the screen; the host keeps the ones shown (the phone prints the last).
using Android.Content;

namespace Android.Widget;

public class Toast : Java.Lang.Object
{
    private readonly string text;

    private Toast(string text)
    {
        this.text = text;
    }

    // The texts of the toasts shown, the last at the end.
    public static List<string> Shown { get; } = new();

    public static Toast MakeText(Context context, string text, ToastLength duration) => new(text);

    public void Show() => Shown.Add(text);
}

public enum ToastLength
{
    Short = 0,
    Long = 1,
}
