/*
 * Connects bottom-sheet dialogs to their view models and to ReactiveUI activation. The view model
 * comes from JSON in the fragment arguments during creation, or else from the service locator on
 * the first typed read. Resume and pause feed two subjects that back the activation streams. Start
 * reshapes the sheet once its dialog exists.
 */
using System;
using System.ComponentModel;
using System.Reactive;
using System.Reactive.Subjects;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Quaritro.Xamarin.CrossPlatform;
using Google.Android.Material.BottomSheet;
using Microsoft.Extensions.DependencyInjection;
using ReactiveUI;
using System.Reactive.Linq;
using Newtonsoft.Json;
using Splat;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Components.Fragment;

public abstract class BottomSheetDialogFragmentBase<TViewModel> :
    BottomSheetDialogFragment,
    IViewFor<TViewModel>,
    IViewFor,
    IActivatableView,
    ICanActivate,
    IReactiveObject,
    IEnableLogger
    where TViewModel : class
{
    private readonly Subject<Unit> _activated = new();
    private readonly Subject<Unit> _deactivated = new();
    /// <summary>
    /// Stays null until the typed getter resolves it or a setter or OnCreate assigns it.
    /// </summary>
    private TViewModel _vm;

    protected BottomSheetDialogFragmentBase()
    {
    }

    public event PropertyChangedEventHandler PropertyChanged;
    public event PropertyChangingEventHandler PropertyChanging;

    public virtual TViewModel ViewModel
    {
        // Resolves only while the field is null; a later set replaces it and raises change
        // notifications through the two Raise methods below.
        get => _vm ??= ServiceLocator.Current.GetService<TViewModel>();
        set => this.RaiseAndSetIfChanged(ref _vm, value);
    }

    object IViewFor.ViewModel
    {
        // Reads the field directly, so unlike the typed getter it can return null before any
        // resolution.
        get => _vm;
        set => ViewModel = (TViewModel)value;
    }

    public IObservable<Unit> Activated => _activated.AsObservable();

    public IObservable<Unit> Deactivated => _deactivated.AsObservable();

    public override void OnStart()
    {
        base.OnStart();
        if (Dialog is not { } dialog)
            return;

        dialog.Window?.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
        // Finds the Material sheet container by its library id; if it is absent, only the window
        // layout applies.
        if (dialog.FindViewById<FrameLayout>(Resource.Id.design_bottom_sheet) is not { } bottomSheet)
            return;

        var behavior = BottomSheetBehavior.From(bottomSheet);

        // Open fully expanded
        behavior.State = BottomSheetBehavior.StateExpanded;

        // Prevent swipe-down dismiss
        behavior.Hideable = false;

        // Set height to 90% of screen
        if (bottomSheet.LayoutParameters is { } layoutParams)
        {
            // The cast truncates toward zero: a 2000 px tall display gives 1800 px.
            layoutParams.Height = (int)(Resources.DisplayMetrics.HeightPixels * 0.9);
            // Assigns the parameters back so the view picks up the changed height.
            bottomSheet.LayoutParameters = layoutParams;
        }
    }

    public override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        // The argument holds JSON with embedded type names, which lets derived view model types be
        // restored.
        if (Arguments?.GetString("viewmodel") is { } viewModelJson)
            ViewModel = JsonConvert.DeserializeObject<TViewModel>(viewModelJson, new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.Auto
            });
    }

    public override void OnPause()
    {
        base.OnPause();
        _deactivated.OnNext(Unit.Default);
    }

    public override void OnResume()
    {
        base.OnResume();
        _activated.OnNext(Unit.Default);
    }

    public void RaisePropertyChanging(PropertyChangingEventArgs args)
    {
        PropertyChanging?.Invoke(this, args);
    }

    public void RaisePropertyChanged(PropertyChangedEventArgs args)
    {
        PropertyChanged?.Invoke(this, args);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Disposes the subjects only on managed disposal, before the base class is disposed.
            _activated.Dispose();
            _deactivated.Dispose();
        }

        base.Dispose(disposing);
    }
}
