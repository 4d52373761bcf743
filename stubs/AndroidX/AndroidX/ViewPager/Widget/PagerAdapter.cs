// Stand-in for AndroidX on this machine: gives a ViewPager its pages, which the pager asks for as it shows them.
using Android.Views;

namespace AndroidX.ViewPager.Widget;

public abstract class PagerAdapter : Java.Lang.Object
{
    internal event Action DataSetChanged;

    public abstract int Count { get; }

    public abstract bool IsViewFromObject(View view, Java.Lang.Object @object);

    public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => throw new NotSupportedException();

    public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
    {
    }

    public virtual void StartUpdate(ViewGroup container)
    {
    }

    public virtual void FinishUpdate(ViewGroup container)
    {
    }

    public void NotifyDataSetChanged() => DataSetChanged?.Invoke();
}
