// Stand-in for AndroidX on this machine: how many pages the pager keeps ready on each side of the current one (at least one), and moving to a page (the host does not animate the scroll).
namespace AndroidX.ViewPager.Widget;

public partial class ViewPager
{
    private int offscreenPageLimit = 1;

    public int OffscreenPageLimit
    {
        get => offscreenPageLimit;
        set
        {
            offscreenPageLimit = Math.Max(1, value);
            if (adapter != null)
            {
                Populate();
            }
        }
    }

    public void SetCurrentItem(int item, bool smoothScroll) => SetCurrentItem(item);
}
