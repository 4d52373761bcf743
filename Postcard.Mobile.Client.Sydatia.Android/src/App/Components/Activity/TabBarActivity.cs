/*
 * Gives tab screens a bottom navigation bar in two otherwise identical base classes. On each
 * content change the bar is found, marked with the screen's tab and wired to a selection handler.
 * The handler routes taps to the navigation service. On create, a pending-cards count is
 * requested, and a binding keeps the history tab's badge equal to that count. On resume, tab
 * titles and selection are reapplied. The badge callback dereferences the bar, so the layout
 * holding bottomNavigationView must be set before the bindings activate.
 */
using Android.OS;
using Android.Views;
using Google.Android.Material.BottomNavigation;
using Google.Android.Material.Navigation;
using Microsoft.Extensions.DependencyInjection;
using Postcard.Mobile.Client.Sydatia.Android.App.Navigation;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.TabBar;
using ReactiveUI;
using System.Reactive.Disposables;
using System.Reactive.Disposables.Fluent;
using System.Reactive.Linq;
using Quaritro.Xamarin.CrossPlatform;
using Android.Content;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Components.Activity;

public abstract class TabBarActivity<TViewModel>
    : ToolbarActivity<TViewModel>
    where TViewModel : class {
    private IApplicationNavigationService _applicationNavigationService;
    private BottomNavigationView _tabBar;
    private TabBarViewModel _tabBarViewModel;
    /// <summary>
    /// Subclasses return the menu item id of the tab this screen represents.
    /// </summary>
    protected abstract int GetSelectedItems();
    
    protected virtual TabBarViewModel TabBarViewModel {
        get => _tabBarViewModel ?? (_tabBarViewModel = Quaritro.Xamarin.CrossPlatform.ServiceLocator.Current.GetService<TabBarViewModel>());
        set => _tabBarViewModel = value;
    }

    protected IApplicationNavigationService ApplicationNavigationService => _applicationNavigationService ?? (_applicationNavigationService = Quaritro.Xamarin.CrossPlatform.ServiceLocator.Current.GetService<IApplicationNavigationService>());

    protected BottomNavigationView TabBar => _tabBar;

    public override bool ShowBackArrow() {
        return false;
    }

    /// <summary>
    /// Tapping the current tab does nothing. This early return also absorbs the callback fired when
    /// SelectedItemId is set programmatically. Home is opened with ClearTop|SingleTop, which reuses
    /// the existing home instance. Every screen other than home finishes after navigating; for
    /// example, going from history to menu removes history from the back stack, while home stays
    /// underneath.
    /// </summary>
    private void TabBarOnNavigationItemSelected(object sender, NavigationBarView.ItemSelectedEventArgs navigationItemSelectedEventArgs) {
        if (GetSelectedItems() == navigationItemSelectedEventArgs.P0.ItemId) {
            return;
        }

        switch (navigationItemSelectedEventArgs.P0.ItemId) {
            case Resource.Id.NavHome:
                ApplicationNavigationService.OpenHome(this, null, ActivityFlags.ClearTop | ActivityFlags.SingleTop);
                break;
            case Resource.Id.NavPostcard:
                ApplicationNavigationService.OpenCredits(this, null, null, default(ActivityFlags));
                break;
            case Resource.Id.NavHistory:
                ApplicationNavigationService.OpenHistory(this, null, default(ActivityFlags));
                break;
            case Resource.Id.NavMenu:
                ApplicationNavigationService.OpenSettings(this, null, default(ActivityFlags));
                break;
        }

        if (GetSelectedItems() != Resource.Id.NavHome) {
            Finish();
        }
    }

    protected override void OnCreate(Bundle savedInstanceState) {
        base.OnCreate(savedInstanceState);
        ConfigureBindings();
        // A ReactiveUI command's Execute does nothing until subscribed, so the empty Subscribe is
        // what actually starts the count.
        TabBarViewModel.CountAllPendingCards.Execute().Subscribe();

    }

    private void ConfigureBindings() {
        // The subscription lives only while the activity is activated and is disposed through
        // disposeBag afterwards. Updates are marshalled to the main thread because they touch
        // views.
        this.WhenActivated(disposeBag => {
            this.WhenAnyValue(a => a.TabBarViewModel.PendingCards).ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(pendingCardsCount => {
                    // A count of 0 hides the badge; a count of 3 shows it with the number 3.
                    var badge = _tabBar.GetOrCreateBadge(Resource.Id.NavHistory);
                    if (badge != null) {
                        badge.Number = pendingCardsCount;
                        badge.SetVisible(pendingCardsCount > 0);
                    }
                }).DisposeWith(disposeBag);
        });
    }

    /// <summary>
    /// Titles are reapplied from L on every resume, so changes made while another screen was in
    /// front show up. Re-selecting this screen's tab undoes a highlight left by a tap that
    /// navigated away.
    /// </summary>
    protected override void OnResume() {
        base.OnResume();
        if (_tabBar != null) {
            _tabBar.Menu.FindItem(Resource.Id.NavHome).SetTitle(L.tab_bar_home);
            _tabBar.Menu.FindItem(Resource.Id.NavPostcard).SetTitle(L.tab_bar_credits);
            _tabBar.Menu.FindItem(Resource.Id.NavHistory).SetTitle(L.tab_bar_history);
            _tabBar.Menu.FindItem(Resource.Id.NavMenu).SetTitle(L.tab_bar_menu);
            _tabBar.SelectedItemId = GetSelectedItems();
        }
    }

    /// <summary>
    /// Detaching from the previous bar first stops repeated content changes from leaving handlers
    /// on old views. The selection is set before the handler is attached, so the initial selection
    /// does not trigger navigation.
    /// </summary>
    public override async void OnContentChanged() {
        base.OnContentChanged();

        if (_tabBar != null) {
            _tabBar.ItemSelected -= TabBarOnNavigationItemSelected;
        }

        _tabBar = FindViewById<BottomNavigationView>(Resource.Id.bottomNavigationView);
        _tabBar.SelectedItemId = GetSelectedItems();
        _tabBar.ItemSelected += TabBarOnNavigationItemSelected;
    }

    /// <summary>
    /// Detaches the handler before teardown so the bar no longer calls back into the destroyed
    /// activity.
    /// </summary>
    protected override void OnDestroy() {
        if (_tabBar != null) {
            _tabBar.ItemSelected -= TabBarOnNavigationItemSelected;
        }
        base.OnDestroy();
    }
}

/// <summary>
/// Same tab-bar behavior as the single-parameter class above, built on the controller and
/// localize-model toolbar base.
/// </summary>
public abstract class TabBarActivity<TViewModel, TLocalizeModel, TController>
    : ToolbarActivity<TViewModel, TLocalizeModel, TController>
    where TViewModel : class, new()
    where TLocalizeModel : class
    where TController : BaseCrossController<TViewModel> {
    private IApplicationNavigationService _applicationNavigationService;
    private BottomNavigationView _tabBar;
    private TabBarViewModel _tabBarViewModel;
    protected abstract int GetSelectedItems();

    protected virtual TabBarViewModel TabBarViewModel {
        get => _tabBarViewModel ?? (_tabBarViewModel = Quaritro.Xamarin.CrossPlatform.ServiceLocator.Current.GetService<TabBarViewModel>());
        set => _tabBarViewModel = value;
    }

    protected IApplicationNavigationService ApplicationNavigationService => _applicationNavigationService ?? (_applicationNavigationService = Quaritro.Xamarin.CrossPlatform.ServiceLocator.Current.GetService<IApplicationNavigationService>());

    protected BottomNavigationView TabBar => _tabBar;

    public override bool ShowBackArrow() {
        return false;
    }

    /// <summary>
    /// Behaves exactly like the handler in the class above: reselection is ignored, home is reused
    /// via ClearTop|SingleTop, and non-home screens finish after navigating.
    /// </summary>
    private void TabBarOnNavigationItemSelected(object sender, NavigationBarView.ItemSelectedEventArgs navigationItemSelectedEventArgs) {
        if (GetSelectedItems() == navigationItemSelectedEventArgs.P0.ItemId) {
            return;
        }

        switch (navigationItemSelectedEventArgs.P0.ItemId) {
            case Resource.Id.NavHome:
                ApplicationNavigationService.OpenHome(this, null, ActivityFlags.ClearTop | ActivityFlags.SingleTop);
                break;
            case Resource.Id.NavPostcard:
                ApplicationNavigationService.OpenCredits(this, null, null, default(ActivityFlags));
                break;
            case Resource.Id.NavHistory:
                ApplicationNavigationService.OpenHistory(this, null, default(ActivityFlags));
                break;
            case Resource.Id.NavMenu:
                ApplicationNavigationService.OpenSettings(this, null, default(ActivityFlags));
                break;
        }

        if (GetSelectedItems() != Resource.Id.NavHome) {
            Finish();
        }
    }

    protected override void OnCreate(Bundle savedInstanceState) {
        base.OnCreate(savedInstanceState);
        ConfigureBindings();
        // Subscribing is required for the command to run; see the same call above.
        TabBarViewModel.CountAllPendingCards.Execute().Subscribe();

    }

    private void ConfigureBindings() {
        // Binds the pending-cards count to the history badge, showing it only when the count is
        // above zero.
        this.WhenActivated(disposeBag => {
            this.WhenAnyValue(a => a.TabBarViewModel.PendingCards).ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(pendingCardsCount => {
                    var badge = _tabBar.GetOrCreateBadge(Resource.Id.NavHistory);
                    if (badge != null) {
                        badge.Number = pendingCardsCount;
                        badge.SetVisible(pendingCardsCount > 0);
                    }
                }).DisposeWith(disposeBag);
        });
    }

    protected override void OnResume() {
        base.OnResume();
        if (_tabBar != null) {
            _tabBar.Menu.FindItem(Resource.Id.NavHome).SetTitle(L.tab_bar_home);
            _tabBar.Menu.FindItem(Resource.Id.NavPostcard).SetTitle(L.tab_bar_credits);
            _tabBar.Menu.FindItem(Resource.Id.NavHistory).SetTitle(L.tab_bar_history);
            _tabBar.Menu.FindItem(Resource.Id.NavMenu).SetTitle(L.tab_bar_menu);
            _tabBar.SelectedItemId = GetSelectedItems();
        }
    }

    /// <summary>
    /// Rewires the selection handler to the newly inflated bar, setting the selection before
    /// attaching the handler.
    /// </summary>
    public override async void OnContentChanged() {
        base.OnContentChanged();

        if(_tabBar != null) {
            _tabBar.ItemSelected -= TabBarOnNavigationItemSelected;
        }

        _tabBar = FindViewById<BottomNavigationView>(Resource.Id.bottomNavigationView);
        _tabBar.SelectedItemId = GetSelectedItems();
        _tabBar.ItemSelected += TabBarOnNavigationItemSelected;
    }

    protected override void OnDestroy() {
        if(_tabBar != null) {
            _tabBar.ItemSelected -= TabBarOnNavigationItemSelected;
        }
        base.OnDestroy();
    }
}
