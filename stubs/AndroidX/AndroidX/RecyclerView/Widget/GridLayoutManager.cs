// Stand-in for AndroidX on this machine: lays a list's items out in a grid of spanCount columns (or rows).
using Android.Content;

namespace AndroidX.RecyclerView.Widget;

public class GridLayoutManager : LinearLayoutManager
{
    public GridLayoutManager(Context context, int spanCount, int orientation, bool reverseLayout) : base(context, orientation, reverseLayout)
    {
        SpanCount = spanCount;
    }

    public int SpanCount { get; }
}
