// Stand-in for the Android platform on this machine: the position of a child among its group's children.
namespace Android.Views;

public abstract partial class ViewGroup
{
    // -1 when the view is not a child of this group.
    public int IndexOfChild(View child)
    {
        for (var i = 0; i < ChildCount; i++)
        {
            if (GetChildAt(i) == child)
            {
                return i;
            }
        }

        return -1;
    }
}
