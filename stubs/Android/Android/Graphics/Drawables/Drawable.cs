// Stand-in for the Android platform on this machine: something a view draws behind or as its content; here the resource or colour it stands for, with its tint.
namespace Android.Graphics.Drawables;

public class Drawable : Java.Lang.Object
{
    protected Drawable()
    {
    }

    internal Drawable(string source)
    {
        Source = source;
    }

    // "@drawable/name" or a colour such as "#FF0000"; the host shows it.
    public string Source { get; }

    public int? Tint { get; private set; }

    public void SetTint(int tintColor) => Tint = tintColor;

    public override string ToString() => Source;
}
