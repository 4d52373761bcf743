// Stand-in for ReactiveUI.AndroidX on this machine: a recycler adapter over a DynamicData change set of view models; each bound holder gets its item's view model, and every change makes the list ask again.
using System.Collections.ObjectModel;
using AndroidX.RecyclerView.Widget;
using DynamicData;

namespace ReactiveUI.AndroidX;

public abstract class ReactiveRecyclerViewAdapter<TViewModel> : RecyclerView.Adapter
    where TViewModel : class, IReactiveObject
{
    private readonly ReadOnlyObservableCollection<TViewModel> items;

    protected ReactiveRecyclerViewAdapter(IObservable<IChangeSet<TViewModel>> backingList)
    {
        backingList.Bind(out items).Subscribe(_ => NotifyDataSetChanged());
    }

    public override int ItemCount => items.Count;

    public virtual TViewModel GetViewModelByPosition(int position) => items[position];

    public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position) => ((IViewFor)holder).ViewModel = GetViewModelByPosition(position);
}
