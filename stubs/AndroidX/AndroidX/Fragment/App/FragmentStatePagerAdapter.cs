// Stand-in for AndroidX on this machine: a pager adapter whose pages are fragments made for the pages beside the current one and removed when the pager lets go of them.
using Android.Runtime;
using Android.Views;
using AndroidX.ViewPager.Widget;

namespace AndroidX.Fragment.App;

public abstract class FragmentStatePagerAdapter : PagerAdapter
{
    private readonly FragmentManager manager;
    private readonly Dictionary<int, Fragment> fragments = new();
    private FragmentTransaction transaction;

    protected FragmentStatePagerAdapter(FragmentManager fm)
    {
        manager = fm;
    }

    // On Android this wraps an existing Java object; there is none here, so the adapter has no manager.
    protected FragmentStatePagerAdapter(IntPtr javaReference, JniHandleOwnership transfer)
    {
    }

    public abstract Fragment GetItem(int position);

    public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
    {
        if (fragments.TryGetValue(position, out var existing))
        {
            return existing;
        }

        var fragment = GetItem(position);
        fragments[position] = fragment;
        (transaction ??= manager.BeginTransaction()).Add(container.Id, fragment);
        return fragment;
    }

    public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
    {
        fragments.Remove(position);
        (transaction ??= manager.BeginTransaction()).Remove((Fragment)@object);
    }

    public override void FinishUpdate(ViewGroup container)
    {
        var committing = transaction;
        transaction = null;
        committing?.CommitNow();
    }

    public override bool IsViewFromObject(View view, Java.Lang.Object @object) => ((Fragment)@object).View == view;
}
