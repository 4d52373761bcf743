// Stand-in for the Android platform on this machine: a colour for each state of a view; here the one default colour of a colour resource.
namespace Android.Content.Res;

public partial class ColorStateList : Java.Lang.Object
{
    public ColorStateList(int defaultColor)
    {
        DefaultColor = defaultColor;
    }

    public int DefaultColor { get; }
}
