using System.Reactive.Disposables;

namespace Postcard.Mobile.Client.Sydatia.Android;

/// <summary>
/// The app's DisposeWith: ReactiveUI 20 and System.Reactive 6.1 both give one, so a file that
/// imports both of their namespaces finds this one first.
/// </summary>
internal static class DisposableExtensions
{
    public static T DisposeWith<T>(this T item, CompositeDisposable compositeDisposable)
        where T : IDisposable
        => System.Reactive.Disposables.Fluent.DisposableExtensions.DisposeWith(item, compositeDisposable);
}
