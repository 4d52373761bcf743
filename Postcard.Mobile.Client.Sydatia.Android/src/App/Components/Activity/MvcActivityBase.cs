/*
 * Builds the view-model plumbing that activities share. The view model is resolved lazily from the
 * service locator unless the launching intent carries a JSON "viewmodel" extra, which replaces it
 * during OnCreate. The controller-aware variants forward every view model they receive to their
 * controller. The parameter variants also read a "parametermodel" extra and hand it to the
 * controller before the base OnCreate runs. The localized variants add a lazily resolved localize
 * model.
 */
using Android.OS;
using Android.Runtime;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers;
using Quaritro.Xamarin.CrossPlatform;
using ReactiveUI;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Components.Activity;

public abstract class MvcActivityBase<TViewModel>
    : PostcardActivityBase,
        IViewFor<TViewModel>
    where TViewModel : class {

    private TViewModel _vm;

    /// <summary>
    /// The first read resolves an instance from the service locator and caches it. The setter
    /// raises a change notification only when the new value differs from the current one.
    /// </summary>
    public virtual TViewModel ViewModel {
        get => _vm ?? (_vm = Quaritro.Xamarin.CrossPlatform.ServiceLocator.Current.GetService<TViewModel>());
        set => this.RaiseAndSetIfChanged(ref _vm, value);
    }
    /// <summary>
    /// Returns the backing field without resolving it, so through this interface the value stays
    /// null until the typed ViewModel has been read or set.
    /// </summary>
    object IViewFor.ViewModel {
        get => _vm;
        set => ViewModel = (TViewModel)value;
    }

    /// <summary>
    /// Platform.Init runs before any intent is read, so the platform helpers are ready when
    /// subclasses continue. A "viewmodel" extra is deserialized through the virtual setter, so
    /// overrides also push it to their controller.
    /// </summary>
    protected override void OnCreate(Bundle savedInstanceState) {
        base.OnCreate(savedInstanceState);
        Platform.Init(this, savedInstanceState);
        var viewModelValue = Intent?.GetStringExtra("viewmodel");
        if (viewModelValue != null) {
            ViewModel = JsonConvert.DeserializeObject<TViewModel>(viewModelValue, new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.None });
        }
    }
}

public abstract class MvcActivityBaseWithLocalizedModel<TViewModel, TLocalizeModel> : MvcActivityBase<TViewModel>
    where TViewModel : class
    where TLocalizeModel : class {
    private TLocalizeModel _localizeModel;
    /// <summary>
    /// Resolved from the service locator on first access and cached for the activity's lifetime.
    /// </summary>
    public TLocalizeModel LocalizeModel => _localizeModel ?? (_localizeModel = Quaritro.Xamarin.CrossPlatform.ServiceLocator.Current.GetService<TLocalizeModel>());
}

public abstract class MvcActivityBase<TViewModel, TController> : MvcActivityBase<TViewModel>
    where TViewModel : class
    where TController : BaseCrossController<TViewModel> {

    private TController _controller;

    /// <summary>
    /// Resolved once and cached, so the same controller receives every ViewModel assignment.
    /// </summary>
    public virtual TController Controller => _controller ?? (_controller = Quaritro.Xamarin.CrossPlatform.ServiceLocator.Current.GetService<TController>());

    public override TViewModel ViewModel {
        get => base.ViewModel;
        set {
            base.ViewModel = value;
            Controller.ViewModel = value;
        }
    }

    /// <summary>
    /// Base OnCreate sets the controller's view model only when an extra is present. This line
    /// covers the case without an extra by giving the controller the lazily resolved view model.
    /// </summary>
    protected override void OnCreate(Bundle savedInstanceState) {
        base.OnCreate(savedInstanceState);
        Controller.ViewModel = ViewModel;
    }
}

/// <summary>
/// Mirrors the controller variant above, but also carries the localize model.
/// </summary>
public abstract class MvcActivityBaseWithlocalizedviewModel<TViewModel, TLocalizeModel, TController> : MvcActivityBaseWithLocalizedModel<TViewModel, TLocalizeModel>
    where TViewModel : class
    where TLocalizeModel : class
    where TController : BaseCrossController<TViewModel> {

    private TController _controller;

    public virtual TController Controller => _controller ?? (_controller = Quaritro.Xamarin.CrossPlatform.ServiceLocator.Current.GetService<TController>());

    public override TViewModel ViewModel {
        get => base.ViewModel;
        set {
            base.ViewModel = value;
            Controller.ViewModel = value;
        }
    }

    protected override void OnCreate(Bundle savedInstanceState) {
        base.OnCreate(savedInstanceState);
        Controller.ViewModel = ViewModel;
    }
}

/// <summary>
/// The controller's view model is the source of truth here: the getter reads it from the
/// controller, and the setter keeps the local field in sync.
/// </summary>
public abstract class MvcActivityBase<TParameterModel, TViewModel, TController> : MvcActivityBase<TViewModel>
    where TParameterModel : class
    where TViewModel : class
    where TController : BaseCrossController<TViewModel, TParameterModel> {

    private TController _controller;
    public virtual TController Controller => _controller ?? (_controller = Quaritro.Xamarin.CrossPlatform.ServiceLocator.Current.GetService<TController>());
    public override TViewModel ViewModel {
        get => Controller.ViewModel;
        set {
            base.ViewModel = value;
            Controller.ViewModel = value;
        }
    }
    protected override void OnCreate(Bundle savedInstanceState) {
        // The parameter model must reach the controller before base OnCreate deserializes the view
        // model and assigns it. Without an extra, ParameterModel is left untouched and the
        // controller keeps whatever value it already had.
        var parameterValue = Intent?.GetStringExtra("parametermodel");
        TParameterModel parameterModel = null;
        if (parameterValue != null) {
            parameterModel = JsonConvert.DeserializeObject<TParameterModel>(parameterValue, new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto });
            Controller.ParameterModel = parameterModel;
        }
        base.OnCreate(savedInstanceState);
    }
}

/// <summary>
/// Parameter-aware variant that also exposes the localize model; its controller and OnCreate behave
/// like the variant above.
/// </summary>
public abstract class MvcActivityBase<TParameterModel, TViewModel, TLocalizeModel, TController> : MvcActivityBaseWithLocalizedModel<TViewModel, TLocalizeModel>
    where TParameterModel : class
    where TViewModel : class
    where TLocalizeModel : class
    where TController : BaseCrossController<TViewModel, TParameterModel> {

    private TController _controller;

    public virtual TController Controller => _controller ?? (_controller = Quaritro.Xamarin.CrossPlatform.ServiceLocator.Current.GetService<TController>());

    public override TViewModel ViewModel {
        get => Controller.ViewModel;
        set {
            base.ViewModel = value;
            Controller.ViewModel = value;
        }
    }

    protected override void OnCreate(Bundle savedInstanceState) {
        var parameterValue = Intent?.GetStringExtra("parametermodel");
        TParameterModel parameterModel = null;
        if (parameterValue != null) {
            parameterModel = JsonConvert.DeserializeObject<TParameterModel>(parameterValue, new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto });
            Controller.ParameterModel = parameterModel;
        }
        base.OnCreate(savedInstanceState);
    }
}
