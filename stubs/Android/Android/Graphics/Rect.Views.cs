// Stand-in for the Android platform on this machine: an empty rectangle, all edges at 0.
namespace Android.Graphics;

public partial class Rect
{
    public Rect()
    {
    }
}
