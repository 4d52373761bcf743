/*
 * Turns a pull-to-refresh gesture into a ReactiveUI command that other code can observe, then
 * stops the spinner.
 */
using System;
using System.Reactive;
using Android.Content;
using AndroidX.SwipeRefreshLayout.Widget;
using ReactiveUI;

namespace Postcard.Mobile.Client.Sydatia.Android.Listeners;

public class SwipeRefreshListener : Java.Lang.Object, SwipeRefreshLayout.IOnRefreshListener
{
    public SwipeRefreshListener(Context context, SwipeRefreshLayout swipeContainer)
    {
        Context = context;
        SwipeRefreshLayout = swipeContainer;
    }

    public ReactiveCommand<Unit, Unit> AskRefresh { get; } = ReactiveCommand.Create(() => Unit.Default);

    private Context Context { get; set; }

    private SwipeRefreshLayout SwipeRefreshLayout { get; set; }

    public void OnRefresh()
    {
        // The observable returned by Execute does nothing until something subscribes to it, so the
        // Subscribe call is needed.
        AskRefresh.Execute().Subscribe();

        // The spinner is hidden immediately, without waiting for any refresh work to finish.
        SwipeRefreshLayout.Refreshing = false;
    }
}
