// Stand-in for AndroidX on this machine: shows one page of its adapter at a time, keeping the pages beside it ready (made from its first layout on); a drag (the host's swipe is a fake drag) scrolls to the next or previous page.
using Android.Content;
using Android.Util;
using Android.Views;

namespace AndroidX.ViewPager.Widget;

public partial class ViewPager : ViewGroup
{
    public const int ScrollStateIdle = 0;
    public const int ScrollStateDragging = 1;

    private readonly List<IOnPageChangeListener> listeners = new();
    private readonly Dictionary<int, Java.Lang.Object> pages = new();
    private PagerAdapter adapter;
    private int currentItem;
    private float dragged;
    private bool laidOut;

    public ViewPager(Context context) : base(context)
    {
    }

    public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    public event EventHandler<PageScrolledEventArgs> PageScrolled;

    public PagerAdapter Adapter
    {
        get => adapter;
        set
        {
            if (adapter != null)
            {
                adapter.DataSetChanged -= OnDataSetChanged;
                foreach (var (position, page) in pages)
                {
                    adapter.DestroyItem(this, position, page);
                }

                adapter.FinishUpdate(this);
                pages.Clear();
            }

            adapter = value;
            currentItem = 0;
            if (adapter != null)
            {
                adapter.DataSetChanged += OnDataSetChanged;
                Populate();
            }
        }
    }

    public int CurrentItem
    {
        get => currentItem;
        set => SetCurrentItem(value);
    }

    public bool IsFakeDragging { get; private set; }

    // For the host: the view of the page on screen.
    public View CurrentPageView
        => pages.TryGetValue(currentItem, out var page) ? Enumerable.Range(0, ChildCount).Select(GetChildAt).FirstOrDefault(v => adapter.IsViewFromObject(v, page)) : null;

    private float PageWidth => Width > 0 ? Width : Resources.DisplayMetrics.WidthPixels;

    public void AddOnPageChangeListener(IOnPageChangeListener listener) => listeners.Add(listener);

    public void RemoveOnPageChangeListener(IOnPageChangeListener listener) => listeners.Remove(listener);

    public bool BeginFakeDrag()
    {
        IsFakeDragging = true;
        dragged = 0;
        foreach (var listener in listeners.ToList())
        {
            listener.OnPageScrollStateChanged(ScrollStateDragging);
        }

        return true;
    }

    // A finger moving by xOffset pixels: left (negative) towards the next page; the first and last pages hold at their edge.
    public void FakeDragBy(float xOffset)
    {
        var count = adapter?.Count ?? 0;
        dragged = Math.Clamp(dragged + xOffset, currentItem >= count - 1 ? 0 : -PageWidth, currentItem <= 0 ? 0 : PageWidth);
        if (dragged > 0)
        {
            RaiseScrolled(currentItem - 1, 1 - dragged / PageWidth, (int)(PageWidth - dragged));
        }
        else
        {
            RaiseScrolled(currentItem, -dragged / PageWidth, (int)-dragged);
        }
    }

    // The drag settles on the page more than half of which shows.
    public void EndFakeDrag()
    {
        IsFakeDragging = false;
        var target = dragged <= -PageWidth / 2 ? currentItem + 1 : dragged >= PageWidth / 2 ? currentItem - 1 : currentItem;
        dragged = 0;
        SetCurrentItem(target);
        foreach (var listener in listeners.ToList())
        {
            listener.OnPageScrollStateChanged(ScrollStateIdle);
        }
    }

    // As on Android, the pages are made at the first layout, around the page chosen by then.
    protected override void OnLayout(bool changed, int l, int t, int r, int b)
    {
        if (!laidOut)
        {
            laidOut = true;
            if (adapter != null)
            {
                Populate();
            }
        }

        LayoutChildrenAtMargins();
    }

    private void SetCurrentItem(int item)
    {
        if (adapter == null || adapter.Count == 0)
        {
            return;
        }

        item = Math.Clamp(item, 0, adapter.Count - 1);
        var selected = item != currentItem;
        currentItem = item;
        Populate();
        if (laidOut)
        {
            RaiseScrolled(item, 0, 0);
        }

        if (selected)
        {
            foreach (var listener in listeners.ToList())
            {
                listener.OnPageSelected(item);
            }
        }
    }

    // As on Android with an adapter whose pages keep their positions: the pages stay; when fewer are made than the pager keeps, the current item is set again (within the new count, telling of a change) and the pages made.
    private void OnDataSetChanged()
    {
        if (laidOut && pages.Count < Math.Min(OffscreenPageLimit * 2 + 1, adapter.Count))
        {
            SetCurrentItem(currentItem);
        }
    }

    // Keeps the current page and the OffscreenPageLimit pages on each side of it, made by the adapter; the others are destroyed.
    private void Populate()
    {
        if (!laidOut)
        {
            RequestLayout();
            return;
        }

        var count = adapter.Count;
        adapter.StartUpdate(this);
        foreach (var position in pages.Keys.Where(p => p >= count || Math.Abs(p - currentItem) > OffscreenPageLimit).ToList())
        {
            adapter.DestroyItem(this, position, pages[position]);
            pages.Remove(position);
        }

        for (var position = Math.Max(0, currentItem - OffscreenPageLimit); position <= Math.Min(count - 1, currentItem + OffscreenPageLimit); position++)
        {
            if (!pages.ContainsKey(position))
            {
                pages[position] = adapter.InstantiateItem(this, position);
            }
        }

        adapter.FinishUpdate(this);
    }

    private void RaiseScrolled(int position, float positionOffset, int positionOffsetPixels)
    {
        foreach (var listener in listeners.ToList())
        {
            listener.OnPageScrolled(position, positionOffset, positionOffsetPixels);
        }

        PageScrolled?.Invoke(this, new PageScrolledEventArgs(position, positionOffset, positionOffsetPixels));
    }

    public interface IOnPageChangeListener
    {
        void OnPageScrollStateChanged(int state);

        void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);

        void OnPageSelected(int position);
    }

    public class PageScrolledEventArgs : EventArgs
    {
        public PageScrolledEventArgs(int position, float positionOffset, int positionOffsetPixels)
        {
            Position = position;
            PositionOffset = positionOffset;
            PositionOffsetPixels = positionOffsetPixels;
        }

        public int Position { get; }

        public float PositionOffset { get; }

        public int PositionOffsetPixels { get; }
    }
}
