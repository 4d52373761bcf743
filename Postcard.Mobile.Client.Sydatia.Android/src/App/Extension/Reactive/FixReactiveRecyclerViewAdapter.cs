using AndroidX.RecyclerView.Widget;
using DynamicData;
using ReactiveUI.AndroidX;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Extension.Reactive;

/// <summary>
/// The app's recycler adapter over a changing list of view models: each item's holder gets its
/// view model as it is bound.
/// </summary>
public abstract class FixReactiveRecyclerViewAdapter<TViewModel> : ReactiveRecyclerViewAdapter<TViewModel>
    where TViewModel : class, IReactiveObject
{
    protected FixReactiveRecyclerViewAdapter(IObservable<IChangeSet<TViewModel>> backingList) : base(backingList)
    {
    }
}
