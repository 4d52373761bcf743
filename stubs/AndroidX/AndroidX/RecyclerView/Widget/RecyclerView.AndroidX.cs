// Stand-in for AndroidX on this machine: a list's layout manager and fixed-size flag (kept; the host lays the items out as it shows them), one item bound again when its adapter says it changed, and a holder's position.
using Android.Runtime;

namespace AndroidX.RecyclerView.Widget;

public partial class RecyclerView
{
    public bool HasFixedSize { get; set; }

    private LayoutManager layoutManager;

    public void SetLayoutManager(LayoutManager layout) => layoutManager = layout;

    private void Rebind(int position)
    {
        if (position >= 0 && position < holders.Count)
        {
            adapter.OnBindViewHolder(holders[position], position);
        }
    }

    public abstract partial class Adapter
    {
        internal event Action<int> ItemChanged;

        // No stable ids: RecyclerView.NO_ID.
        public virtual long GetItemId(int position) => -1;

        public void NotifyItemChanged(int position) => ItemChanged?.Invoke(position);
    }

    public abstract partial class ViewHolder
    {
        // On Android this wraps an existing Java object; there is none here, so the holder has no view.
        protected ViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        // The item's position in the adapter, or -1 (RecyclerView.NO_POSITION) when it is not bound.
        public int AdapterPosition => Position;
    }

    // Arranges a list's items; the stand-in keeps how (orientation, columns) for the host.
    public abstract class LayoutManager : Java.Lang.Object
    {
    }
}
