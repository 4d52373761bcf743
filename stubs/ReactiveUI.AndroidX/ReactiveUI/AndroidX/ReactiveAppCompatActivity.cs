// Stand-in for ReactiveUI.AndroidX on this machine: an AppCompat activity that ReactiveUI can activate (resumed to paused) and that notifies its property changes.
using System.ComponentModel;
using System.Reactive;
using System.Reactive.Subjects;
using AndroidX.AppCompat.App;

namespace ReactiveUI.AndroidX;

/// <summary>
/// Unlike ReactiveUI's class, this one has no Changing, Changed, ThrownExceptions,
/// SuppressChangeNotifications or ActivityResult members, so property changes reach listeners only
/// through the two events.
/// </summary>
public class ReactiveAppCompatActivity : AppCompatActivity, IReactiveObject, ICanActivate
{
    private readonly Subject<Unit> activated = new();
    private readonly Subject<Unit> deactivated = new();

    public event PropertyChangingEventHandler PropertyChanging;

    public event PropertyChangedEventHandler PropertyChanged;

    public IObservable<Unit> Activated => activated;

    public IObservable<Unit> Deactivated => deactivated;

    void IReactiveObject.RaisePropertyChanging(PropertyChangingEventArgs args) => PropertyChanging?.Invoke(this, args);

    void IReactiveObject.RaisePropertyChanged(PropertyChangedEventArgs args) => PropertyChanged?.Invoke(this, args);

    protected override void OnResume()
    {
        base.OnResume();
        activated.OnNext(Unit.Default);
    }

    protected override void OnPause()
    {
        base.OnPause();
        deactivated.OnNext(Unit.Default);
    }
}
