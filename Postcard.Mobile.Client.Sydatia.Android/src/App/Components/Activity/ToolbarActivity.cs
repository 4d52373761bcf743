/*
 * Adds the same toolbar handling to five activity bases with different view-model, controller and
 * localize-model combinations. Each time the content view changes, a view named toolbar is looked
 * up and, if one exists, installed as the support action bar. The Up button's visibility follows
 * ShowBackArrow. A tap on Up is treated as Back.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;
using AndroidX.AppCompat.Widget;
using Microsoft.Extensions.DependencyInjection;
using Postcard.Mobile.Client.Sydatia.Android.App.Navigation;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers;
using Quaritro.Xamarin.CrossPlatform;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Components.Activity;

public class ToolbarActivity : PostcardActivityBase {
    protected Toolbar? Toolbar { get; private set; }

    /// <summary>
    /// A layout without a toolbar view leaves Toolbar null and skips the setup, so the action bar
    /// calls below are reached only once SetSupportActionBar has run.
    /// </summary>
    public override void OnContentChanged() {
        base.OnContentChanged();
        Toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);

        if (Toolbar == null) return;

        SetSupportActionBar(Toolbar);
        // Both display flags take the same value; subclasses such as tab screens return false to
        // hide the arrow.
        SupportActionBar.SetDisplayHomeAsUpEnabled(ShowBackArrow());
        SupportActionBar.SetDisplayShowHomeEnabled(ShowBackArrow());
    }

    /// <summary>
    /// The Up arrow arrives as the platform Home id. Routing it to OnBackPressed makes Up behave
    /// like Back, and returning true marks the item as handled. Any other item falls through to the
    /// base implementation.
    /// </summary>
    public override bool OnOptionsItemSelected(IMenuItem item) {
        if (item.ItemId == global::Android.Resource.Id.Home) {
            OnBackPressed();
            return true;
        }
        return base.OnOptionsItemSelected(item);
    }

    public virtual bool ShowBackArrow() {
        return true;
    }
}

/// <summary>
/// Applies the toolbar handling to view-model-only activities.
/// </summary>
public class ToolbarActivity<TViewModel>
    : MvcActivityBase<TViewModel>
    where TViewModel : class {
    protected Toolbar? Toolbar { get; private set; }

    public override void OnContentChanged() {
        base.OnContentChanged();
        Toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);

        if (Toolbar == null) return;

        SetSupportActionBar(Toolbar);
        SupportActionBar.SetDisplayHomeAsUpEnabled(ShowBackArrow());
        SupportActionBar.SetDisplayShowHomeEnabled(ShowBackArrow());
    }

    public override bool OnOptionsItemSelected(IMenuItem item) {
        if (item.ItemId == global::Android.Resource.Id.Home) {
            OnBackPressed();
            return true;
        }
        return base.OnOptionsItemSelected(item);
    }

    public virtual bool ShowBackArrow() {
        return true;
    }
}

/// <summary>
/// Applies the toolbar handling to activities with a controller.
/// </summary>
public class ToolbarActivity<TViewModel, TController>
    : MvcActivityBase<TViewModel, TController>
    where TViewModel : class
    where TController : BaseCrossController<TViewModel> {
    protected Toolbar? Toolbar { get; private set; }

    public override void OnContentChanged() {
        base.OnContentChanged();
        Toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);

        if (Toolbar == null) return;

        SetSupportActionBar(Toolbar);
        SupportActionBar.SetDisplayHomeAsUpEnabled(ShowBackArrow());
        SupportActionBar.SetDisplayShowHomeEnabled(ShowBackArrow());
    }

    public override bool OnOptionsItemSelected(IMenuItem item) {
        if (item.ItemId == global::Android.Resource.Id.Home) {
            OnBackPressed();
            return true;
        }
        return base.OnOptionsItemSelected(item);
    }

    public virtual bool ShowBackArrow() {
        return true;
    }
}

/// <summary>
/// Applies the toolbar handling to activities with a localize model but no controller.
/// </summary>
public class ToolbarActivityWithLocalizedModel<TViewModel, TLocalizeModel>
    : MvcActivityBaseWithLocalizedModel<TViewModel, TLocalizeModel>
    where TViewModel : class
    where TLocalizeModel : class {
    protected Toolbar? Toolbar { get; private set; }

    public override void OnContentChanged() {
        base.OnContentChanged();
        Toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);

        if (Toolbar == null) return;

        SetSupportActionBar(Toolbar);
        SupportActionBar.SetDisplayHomeAsUpEnabled(ShowBackArrow());
        SupportActionBar.SetDisplayShowHomeEnabled(ShowBackArrow());
    }

    public override bool OnOptionsItemSelected(IMenuItem item) {
        if (item.ItemId == global::Android.Resource.Id.Home) {
            OnBackPressed();
            return true;
        }
        return base.OnOptionsItemSelected(item);
    }

    public virtual bool ShowBackArrow() {
        return true;
    }
}

/// <summary>
/// Applies the toolbar handling to activities with both a controller and a localize model. It also
/// exposes a navigation service resolved once from the service locator.
/// </summary>
public class ToolbarActivity<TViewModel, TLocalizeModel, TController>
    : MvcActivityBaseWithlocalizedviewModel<TViewModel, TLocalizeModel, TController>
    where TViewModel : class
    where TLocalizeModel: class
    where TController : BaseCrossController<TViewModel> {
    private IApplicationNavigationService _applicationNavigationService;

    protected IApplicationNavigationService ApplicationNavigationService => _applicationNavigationService ?? (_applicationNavigationService = Quaritro.Xamarin.CrossPlatform.ServiceLocator.Current.GetService<IApplicationNavigationService>());

    protected Toolbar? Toolbar { get; private set; }

    public override void OnContentChanged() {
        base.OnContentChanged();
        Toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);

        if (Toolbar == null) return;

        SetSupportActionBar(Toolbar);
        SupportActionBar.SetDisplayHomeAsUpEnabled(ShowBackArrow());
        SupportActionBar.SetDisplayShowHomeEnabled(ShowBackArrow());
    }

    public override bool OnOptionsItemSelected(IMenuItem item) {
        if (item.ItemId == global::Android.Resource.Id.Home) {
            OnBackPressed();
            return true;
        }
        return base.OnOptionsItemSelected(item);
    }

    public virtual bool ShowBackArrow() {
        return true;
    }
}
