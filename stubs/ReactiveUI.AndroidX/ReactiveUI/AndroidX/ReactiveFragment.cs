// Stand-in for ReactiveUI.AndroidX on this machine: AndroidX fragments that ReactiveUI can activate (resumed to paused) and that notify their property changes; the generic ones are views of their view model.
using System.ComponentModel;
using System.Reactive;
using System.Reactive.Subjects;
using AndroidX.Fragment.App;

namespace ReactiveUI.AndroidX;

/// <summary>
/// As in ReactiveUI.AndroidX these fragments activate on resume and deactivate on pause, but unlike
/// ReactiveUI's classes, this one and ReactiveDialogFragment have no Changing, Changed,
/// ThrownExceptions or SuppressChangeNotifications members.
/// </summary>
public class ReactiveFragment : Fragment, IReactiveObject, ICanActivate
{
    private readonly Subject<Unit> activated = new();
    private readonly Subject<Unit> deactivated = new();

    public event PropertyChangingEventHandler PropertyChanging;

    public event PropertyChangedEventHandler PropertyChanged;

    public IObservable<Unit> Activated => activated;

    public IObservable<Unit> Deactivated => deactivated;

    void IReactiveObject.RaisePropertyChanging(PropertyChangingEventArgs args) => PropertyChanging?.Invoke(this, args);

    void IReactiveObject.RaisePropertyChanged(PropertyChangedEventArgs args) => PropertyChanged?.Invoke(this, args);

    public override void OnResume()
    {
        base.OnResume();
        activated.OnNext(Unit.Default);
    }

    public override void OnPause()
    {
        base.OnPause();
        deactivated.OnNext(Unit.Default);
    }
}

public class ReactiveFragment<TViewModel> : ReactiveFragment, IViewFor<TViewModel>
    where TViewModel : class
{
    private TViewModel viewModel;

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
}

public class ReactiveDialogFragment : DialogFragment, IReactiveObject, ICanActivate
{
    private readonly Subject<Unit> activated = new();
    private readonly Subject<Unit> deactivated = new();

    public event PropertyChangingEventHandler PropertyChanging;

    public event PropertyChangedEventHandler PropertyChanged;

    public IObservable<Unit> Activated => activated;

    public IObservable<Unit> Deactivated => deactivated;

    void IReactiveObject.RaisePropertyChanging(PropertyChangingEventArgs args) => PropertyChanging?.Invoke(this, args);

    void IReactiveObject.RaisePropertyChanged(PropertyChangedEventArgs args) => PropertyChanged?.Invoke(this, args);

    public override void OnResume()
    {
        base.OnResume();
        activated.OnNext(Unit.Default);
    }

    public override void OnPause()
    {
        base.OnPause();
        deactivated.OnNext(Unit.Default);
    }
}

public class ReactiveDialogFragment<TViewModel> : ReactiveDialogFragment, IViewFor<TViewModel>
    where TViewModel : class
{
    private TViewModel viewModel;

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
}
