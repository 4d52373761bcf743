/*
 * Base screen for picking a text option: it inflates a row for option buttons and a validation
 * button, and on each activation clears the row and asks the subclass to add one button per
 * view-model option. The validation button runs the view model's Save command, and each Save
 * result pops this fragment off the back stack. The WhenActivated blocks are registered only once
 * per fragment instance, while the view and its control references are refreshed every time
 * OnCreateView runs.
 */
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Disposables.Fluent;
using Android.OS;
using Android.Views;
using Android.Widget;
using Google.Android.Material.Button;
using Math = System.Math;
using AndroidX.Fragment.App;
using ReactiveUI;
using ReactiveUI.AndroidX;
using Postcard.Mobile.Client.Sydatia.Android.Helpers;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.Verso.Customization.Menu.Options.Children;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.Verso.Customization.Menu.Options;

namespace Postcard.Mobile.Client.Sydatia.Android.App.CustomView.CustomFont.Fragment.Bases;

/// <summary>
/// Custom font selector screen.
/// </summary>
public abstract class CustomFontSelectorBaseFragment<TOption> : ReactiveFragment<TextOptionsMenuViewModel<TOption>>
{
    /// <summary>
    /// Method to create button based on option.
    /// </summary>
    /// <param name="disposable">The bind disposable.</param>
    /// <param name="dimen">The dimensions of the button.</param>
    /// <param name="vm">The option.</param>
    protected abstract void CreateButton(CompositeDisposable disposable, LinearLayout.LayoutParams dimen, TextOptionItemViewModel<TOption> vm);
    
    /// <summary>
    /// Button layout.
    /// </summary>
    protected LinearLayout ButtonLayout { get; set; }
    
    /// <summary>
    /// Validate button.
    /// </summary>
    private ImageButton ValidationButton { get; set; }

    /// <summary>
    /// Guards against registering the activation blocks again when the view is recreated; without
    /// it, each recreation would add another set of button builds and Save subscriptions.
    /// </summary>
    private bool _activationBlocksRegistered;
    
    /// <inheritdoc />
    public override global::Android.Views.View? OnCreateView(LayoutInflater inflater, ViewGroup? container, Bundle? savedInstanceState)
    {
        // attachToRoot is false because the fragment manager attaches the returned view to the
        // container itself.
        var v = LayoutInflater.Inflate(Resource.Layout.fragment_custom_font_firebase, container, false)!;
        ButtonLayout = v.FindViewById<LinearLayout>(Resource.Id.buttonLayout)!;
        ValidationButton = v.FindViewById<ImageButton>(Resource.Id.fontValidationButton)!;

        // The blocks read ButtonLayout and ValidationButton when activation happens, so they use
        // the controls assigned just above.
        if (!_activationBlocksRegistered)
        {
            InitView();
            SetUpBindings();
            _activationBlocksRegistered = true;
        }

        return v;
    }

    private void InitView()
    {
        this.WhenActivated(disposeBag =>
        {
            // Clears buttons left from an earlier activation so options are not added twice.
            ButtonLayout!.RemoveAllViews();
            var maxBoxSize = DisplayMetricsHelper.CalculateDpPixels(Resources!.DisplayMetrics, 40);
            var marginAmount = DisplayMetricsHelper.CalculateDpPixels(Resources.DisplayMetrics, 8);;
            // A 40dp square with 8dp side margins; this one LayoutParams instance is passed to
            // every button.
            var dimen = new LinearLayout.LayoutParams(maxBoxSize, maxBoxSize);
            dimen.SetMargins(marginAmount, 0, marginAmount, 0);
               
            foreach (var vm in ViewModel!.Options)
            {
                // Subclass bindings are given the activation's disposables so they end when the
                // fragment deactivates.
                CreateButton(disposeBag, dimen, vm);
            }
        });
    }

    private void SetUpBindings()
    {
        this.WhenActivated(disposeBag =>
        {
            this.BindCommand(ViewModel, vm => vm.Save, v => v.ValidationButton)
                .DisposeWith(disposeBag);
            // WhenAnyObservable follows the Save command of the current ViewModel, so every
            // completed save closes the screen.
            this.WhenAnyObservable(v => v.ViewModel!.Save).Subscribe(_ =>
            {
                // Pops synchronously, so this screen is removed before the subscription callback
                // returns.
                ParentFragmentManager.PopBackStackImmediate();
            }).DisposeWith(disposeBag);
        });
    }
}
