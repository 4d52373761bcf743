// Stand-in for AndroidX on this machine: a pager adapter whose pages are fragments, added to the pager through its FragmentManager.
using Android.Views;
using AndroidX.ViewPager.Widget;

namespace AndroidX.Fragment.App;

public abstract class FragmentPagerAdapter : PagerAdapter
{
    private readonly FragmentManager manager;
    private FragmentTransaction transaction;

    protected FragmentPagerAdapter(FragmentManager fm)
    {
        manager = fm;
    }

    public abstract Fragment GetItem(int position);

    // The page's fragment, made once and kept under its pager and position.
    public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
    {
        var tag = $"android:switcher:{container.Id}:{position}";
        if (manager.FindFragmentByTag(tag) is { } existing)
        {
            return existing;
        }

        var fragment = GetItem(position);
        (transaction ??= manager.BeginTransaction()).Add(container.Id, fragment, tag);
        return fragment;
    }

    public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        => (transaction ??= manager.BeginTransaction()).Remove((Fragment)@object);

    public override void FinishUpdate(ViewGroup container)
    {
        transaction?.CommitNow();
        transaction = null;
    }

    public override bool IsViewFromObject(View view, Java.Lang.Object @object) => ((Fragment)@object).View == view;
}
