// Stand-in for AndroidX on this machine: a list whose adapter is asked for a view holder and its binding for each item; every item's view is kept as a child (nothing is recycled on a host that shows the whole list).
using Android.Content;
using Android.Util;
using Android.Views;

namespace AndroidX.RecyclerView.Widget;

public partial class RecyclerView : ViewGroup
{
    private readonly List<ViewHolder> holders = new();
    private Adapter adapter;
    private bool populateRequested;

    public RecyclerView(Context context) : base(context)
    {
    }

    public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    public void SetAdapter(Adapter value)
    {
        if (adapter != null)
        {
            adapter.DataSetChanged -= RequestPopulate;
            adapter.ItemChanged -= Rebind;
        }

        adapter = value;
        if (adapter != null)
        {
            adapter.DataSetChanged += RequestPopulate;
            adapter.ItemChanged += Rebind;
        }

        Populate();
    }

    // The position of the item whose view this is, or -1.
    public int GetChildLayoutPosition(View child) => holders.FindIndex(h => h.ItemView == child);

    protected override void OnLayout(bool changed, int l, int t, int r, int b) => LayoutChildrenAtMargins();

    // As on Android, a changed data set is laid out again on a later pass of the main looper, not inside the change.
    private void RequestPopulate()
    {
        if (Android.OS.Looper.MainLooper == null)
        {
            Populate();
        }
        else if (!populateRequested)
        {
            populateRequested = true;
            new Android.OS.Handler(Android.OS.Looper.MainLooper).Post(() =>
            {
                populateRequested = false;
                Populate();
            });
        }
    }

    private void Populate()
    {
        RemoveAllViews();
        holders.Clear();
        for (var position = 0; position < (adapter?.ItemCount ?? 0); position++)
        {
            var holder = adapter.OnCreateViewHolder(this, adapter.GetItemViewType(position));
            holder.Position = position;
            holders.Add(holder);
            adapter.OnBindViewHolder(holder, position);
            AddView(holder.ItemView);
        }
    }

    public new class LayoutParams : MarginLayoutParams
    {
        public LayoutParams(int width, int height) : base(width, height)
        {
        }
    }

    public abstract partial class Adapter : Java.Lang.Object
    {
        internal event Action DataSetChanged;

        public abstract int ItemCount { get; }

        public virtual int GetItemViewType(int position) => 0;

        public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

        public abstract void OnBindViewHolder(ViewHolder holder, int position);

        public void NotifyDataSetChanged() => DataSetChanged?.Invoke();
    }

    public abstract partial class ViewHolder : Java.Lang.Object
    {
        protected ViewHolder(View itemView)
        {
            ItemView = itemView;
        }

        public View ItemView { get; }

        internal int Position { get; set; } = -1;
    }
}
