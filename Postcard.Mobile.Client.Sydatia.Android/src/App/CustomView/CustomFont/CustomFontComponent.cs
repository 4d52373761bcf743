/*
 * Shows a font-customisation panel: InitComponent inflates the layout, builds a
 * CustomizationBarViewModel from the starting font family, colour and size, and places a menu
 * fragment in the fragment container. ReactiveUI bindings give each of the three selector
 * fragments its matching options menu from that view model. The menu fragment is then handed the
 * FragmentManager and the selector fragments. The FragmentManager property must be set before
 * InitComponent runs. All bindings share one CompositeDisposable, which is released when the view
 * leaves the window.
 */
using System.Reactive.Disposables;
using Android.Content;
using Android.Runtime;
using Android.Util;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Fragment.App;
using Postcard.Mobile.Client.Sydatia.Android.App.CustomView.CustomFont.Fragment;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.Verso.Customization;
using ReactiveUI;
using IDisposable = System.IDisposable;

namespace Postcard.Mobile.Client.Sydatia.Android.App.CustomView.CustomFont;

public class CustomFontComponent : ConstraintLayout, IViewFor<CustomizationBarViewModel>
{
    /// <summary>
    /// Holds the three binding subscriptions made in InitComponent so OnDetachedFromWindow can end
    /// them together.
    /// </summary>
    private CompositeDisposable _disposable { get; set; } = new();

    public CustomFontComponent(Context context) : base(context)
    {
    }

    public CustomFontComponent(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    public CustomFontComponent(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
    {
    }

    /// <summary>
    /// Called by the Android runtime to wrap an existing Java object; no layout or bindings are set
    /// up here.
    /// </summary>
    protected CustomFontComponent(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    public FragmentContainerView ContainerView { get; set; }
    public CustomizationBarViewModel ViewModel { get; set; }
    public FragmentManager FragmentManager { get; set; }
    /// <summary>
    /// Setting a value that is not a CustomizationBarViewModel throws InvalidCastException from the
    /// cast.
    /// </summary>
    object IViewFor.ViewModel
    {
        get => ViewModel;
        set => ViewModel = (CustomizationBarViewModel)value;
    }

    private FontSizeSelectorFragment FontSizeSelectorFragment { get; set; }
    private FontFamilySelectorFragment FontFamilySelectorFragment { get; set; }
    private FontColorSelectorFragment FontColorSelectorFragment { get; set; }
    private CustomFontMenuFragment MenuFragment { get; set; }
    public void InitComponent(
        Core.ViewModels.Postcard.Verso.Customization.Menu.Options.Models.FontFamily fontFamily =
            Core.ViewModels.Postcard.Verso.Customization.Menu.Options.Models.FontFamily.IndieFlower,
        int fontColor = 0x000000,
        Core.ViewModels.Postcard.Verso.Customization.Menu.Options.Models.FontSize fontSize =
            Core.ViewModels.Postcard.Verso.Customization.Menu.Options.Models.FontSize.M)
    {
        // Attaching the inflated layout to this view is what lets FindViewById locate
        // fragment_container below.
        Inflate(Context, Resource.Layout.font_selection, this);
        ViewModel = new(fontSize, fontColor, fontFamily);

        MenuFragment = new CustomFontMenuFragment();
        MenuFragment.ViewModel = ViewModel;
        FontSizeSelectorFragment = new FontSizeSelectorFragment();
        FontFamilySelectorFragment = new FontFamilySelectorFragment();
        FontColorSelectorFragment = new FontColorSelectorFragment();
        ContainerView = FindViewById<FragmentContainerView>(Resource.Id.fragment_container)!;
        // Only the menu fragment is added to the container here; the selector fragments are passed
        // to the menu fragment below.
        FragmentManager
            .BeginTransaction()
            .Add(Resource.Id.fragment_container, MenuFragment)
            .Commit();

        // WhenAnyValue emits the current value at once, so each selector fragment gets its
        // ViewModel immediately and again whenever the menu property changes; the fragments must
        // already exist, which is why they are created first.
        this.WhenAnyValue(v => v.ViewModel.FontSizeOptionsMenu)
            .BindTo(this, v => v.FontSizeSelectorFragment.ViewModel)
            .DisposeWith(_disposable);
        this.WhenAnyValue(v => v.ViewModel.FontFamilyOptionsMenu)
            .BindTo(this, v => v.FontFamilySelectorFragment.ViewModel)
            .DisposeWith(_disposable);
        this.WhenAnyValue(v => v.ViewModel.FontColorOptionsMenu)
            .BindTo(this, v => v.FontColorSelectorFragment.ViewModel)
            .DisposeWith(_disposable);

        // The menu fragment receives the same FragmentManager that added it, together with the
        // selector fragment for each option.
        MenuFragment.SetUpColorNavigation(FragmentManager, FontColorSelectorFragment);
        MenuFragment.SetUpFontFamilyNavigation(FragmentManager, FontFamilySelectorFragment);
        MenuFragment.SetUpFontSizeNavigation(FragmentManager, FontSizeSelectorFragment);
    }
    
    protected override void OnDetachedFromWindow()
    {
        base.OnDetachedFromWindow();
        // Ends the bindings, so changes to the view model no longer reach the selector fragments.
        _disposable.Dispose();
    }
}
