/*
 * Binds a bool stream to a view's visibility. Repeated values are dropped, and each change is
 * applied on the main thread. The returned subscription ends the binding when disposed.
 */
using System.Reactive.Linq;
using Android.Views;
using Postcard.Mobile.Client.Sydatia.Android.Helpers;
using ReactiveUI;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Extension.Reactive;

public static class ViewReactiveExtensions
{
    public static IDisposable ToggleVisibility(this IObservable<bool> observable, View view)
    {
        ArgumentNullException.ThrowIfNull(observable, nameof(observable));
        ArgumentNullException.ThrowIfNull(view, nameof(view));

        // Android views may only be touched on the UI thread, which is why the change moves to
        // RxApp.MainThreadScheduler after repeats are filtered out.
        return observable
            .DistinctUntilChanged()
            .ObserveOn(RxApp.MainThreadScheduler)
            .Subscribe(visible =>
            {
                view.ToggleVisibility(visible);
            });
    }
}
