/*
 * Turns each emitted value into Unit.Default; the count, timing, completion and errors stay the
 * same.
 */
using System.Reactive;
using System.Reactive.Linq;

namespace Postcard.Mobile.Client.Sydatia.Core.Helpers;

public static class ReactiveExtensions
{
    public static IObservable<Unit> ToUnit<T>(this IObservable<T> observable)
    {
        return observable.Select(_ => Unit.Default);
    }
}
