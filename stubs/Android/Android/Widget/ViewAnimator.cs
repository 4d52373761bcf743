// Stand-in for the Android platform on this machine: a frame showing one of its children at a time; the others are gone, so the host's screen shows only the displayed one.
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget;

public class ViewAnimator : FrameLayout
{
    private int whichChild;

    public ViewAnimator(Context context) : base(context)
    {
        ChildViewAdded += OnChildViewAdded;
        ChildViewRemoved += OnChildViewRemoved;
    }

    public ViewAnimator(Context context, IAttributeSet attrs) : base(context, attrs)
    {
        ChildViewAdded += OnChildViewAdded;
        ChildViewRemoved += OnChildViewRemoved;
    }

    // The index of the child shown; setting it past either end wraps around.
    public int DisplayedChild
    {
        get => whichChild;
        set
        {
            whichChild = value >= ChildCount ? 0 : value < 0 ? ChildCount - 1 : value;
            for (var i = 0; i < ChildCount; i++)
            {
                GetChildAt(i).Visibility = i == whichChild ? ViewStates.Visible : ViewStates.Gone;
            }
        }
    }

    // The first child added shows; the ones after it are gone until displayed.
    private void OnChildViewAdded(object sender, ChildViewAddedEventArgs e)
        => e.Child.Visibility = ChildCount == 1 ? ViewStates.Visible : ViewStates.Gone;

    private void OnChildViewRemoved(object sender, ChildViewRemovedEventArgs e)
    {
        if (ChildCount == 0)
        {
            whichChild = 0;
        }
        else if (whichChild >= ChildCount)
        {
            DisplayedChild = ChildCount - 1;
        }
    }
}

public class ViewFlipper : ViewAnimator
{
    public ViewFlipper(Context context) : base(context)
    {
    }

    public ViewFlipper(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }
}
