// Stand-in for AndroidX on this machine: a frame whose child a downward swipe refreshes: the spinner shows and the listener hears it.
using Android.Content;
using Android.Util;
using Android.Widget;

namespace AndroidX.SwipeRefreshLayout.Widget;

public class SwipeRefreshLayout : FrameLayout
{
    public SwipeRefreshLayout(Context context) : base(context)
    {
    }

    public SwipeRefreshLayout(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    private IOnRefreshListener listener;

    // Whether the refresh spinner shows.
    public bool Refreshing { get; set; }

    public void SetOnRefreshListener(IOnRefreshListener listener) => this.listener = listener;

    // A finger pulling the list down.
    public void PullToRefresh()
    {
        Refreshing = true;
        listener?.OnRefresh();
    }

    public interface IOnRefreshListener
    {
        void OnRefresh();
    }
}
