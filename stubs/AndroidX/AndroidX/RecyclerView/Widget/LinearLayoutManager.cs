// Stand-in for AndroidX on this machine: lays a list's items out in one row or column; it keeps its orientation and direction.
using Android.Content;

namespace AndroidX.RecyclerView.Widget;

public class LinearLayoutManager : RecyclerView.LayoutManager
{
    public const int Horizontal = 0;
    public const int Vertical = 1;

    public LinearLayoutManager(Context context) : this(context, Vertical, false)
    {
    }

    public LinearLayoutManager(Context context, int orientation, bool reverseLayout)
    {
        Orientation = orientation;
        ReverseLayout = reverseLayout;
    }

    public int Orientation { get; set; }

    public bool ReverseLayout { get; }
}
