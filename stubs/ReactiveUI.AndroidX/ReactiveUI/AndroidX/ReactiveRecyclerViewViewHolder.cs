// Stand-in for ReactiveUI.AndroidX on this machine: a recycler view holder that is the view of its item's view model, activated while its view is on the window, and says when its view is clicked (Selected, with the item's position).
using System.ComponentModel;
using System.Reactive;
using System.Reactive.Linq;
using AndroidX.RecyclerView.Widget;

namespace ReactiveUI.AndroidX;

public class ReactiveRecyclerViewViewHolder<TViewModel> : RecyclerView.ViewHolder, IViewFor<TViewModel>, IReactiveObject, ICanActivate
    where TViewModel : class, IReactiveObject
{
    private TViewModel viewModel;

    protected ReactiveRecyclerViewViewHolder(Android.Views.View view) : base(view)
    {
        Selected = Observable.FromEventPattern(h => view.Click += h, h => view.Click -= h).Select(_ => AdapterPosition);
        Activated = Observable.FromEventPattern<Android.Views.View.ViewAttachedToWindowEventArgs>(h => view.ViewAttachedToWindow += h, h => view.ViewAttachedToWindow -= h).Select(_ => Unit.Default);
        Deactivated = Observable.FromEventPattern<Android.Views.View.ViewDetachedFromWindowEventArgs>(h => view.ViewDetachedFromWindow += h, h => view.ViewDetachedFromWindow -= h).Select(_ => Unit.Default);
    }

    public event PropertyChangingEventHandler PropertyChanging;

    public event PropertyChangedEventHandler PropertyChanged;

    public IObservable<int> Selected { get; }

    public IObservable<Unit> Activated { get; }

    public IObservable<Unit> Deactivated { get; }

    public TViewModel ViewModel
    {
        get => viewModel;
        set => this.RaiseAndSetIfChanged(ref viewModel, value);
    }

    object IViewFor.ViewModel
    {
        get => ViewModel;
        set => ViewModel = (TViewModel)value;
    }

    void IReactiveObject.RaisePropertyChanging(PropertyChangingEventArgs args) => PropertyChanging?.Invoke(this, args);

    void IReactiveObject.RaisePropertyChanged(PropertyChangedEventArgs args) => PropertyChanged?.Invoke(this, args);
}
