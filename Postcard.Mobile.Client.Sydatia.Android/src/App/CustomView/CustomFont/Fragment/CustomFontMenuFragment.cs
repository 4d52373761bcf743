/*
 * Builds a horizontal menu of three font option buttons (family, size, color) and keeps each
 * button's look in sync with the font settings of the bound CustomizationBarViewModel.
 * OnCreateView creates the buttons and registers activation bindings that restyle them when the
 * view model's FontColor, FontSize or FontFamily changes. The SetUp*Navigation methods let a
 * caller attach a destination fragment to each button. Each click then swaps that destination into
 * fragment_container_view.
 */
using System.Reactive;
using System.Reactive.Disposables.Fluent;
using System.Reactive.Linq;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Content.Res;
using AndroidX.Fragment.App;
using Postcard.Mobile.Client.Sydatia.Android.App.CustomView.CustomFont.Components.OptionsButton;
using Postcard.Mobile.Client.Sydatia.Android.Helpers.TextViews;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.Verso.Customization;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.Verso.Customization.Helpers;
using ReactiveMarbles.ObservableEvents;
using ReactiveUI;
using ReactiveUI.AndroidX;
using Color = Android.Graphics.Color;

namespace Postcard.Mobile.Client.Sydatia.Android.App.CustomView.CustomFont.Fragment
{
    public class CustomFontMenuFragment : ReactiveFragment<CustomizationBarViewModel>
    {
        /// <summary>
        /// The buttons are assigned in OnCreateView and read by the activation bindings and the
        /// navigation click handlers.
        /// </summary>
        private FontSizeOptionButton FontSizeOption { get; set; }
        private FontOptionButton FontFamilyOption { get; set; }
        private FontColorOptionButton FontColorOption { get; set; }
        
        public override View OnCreateView(LayoutInflater inflater, ViewGroup? container, Bundle? savedInstanceState)
        {
            // attachToRoot is false because the fragment manager attaches the returned view to
            // container itself.
            var view = LayoutInflater.Inflate(Resource.Layout.custom_font_menu_layout, container, false);

            var menuLayout = view.FindViewById<LinearLayout>(Resource.Id.menu_layout);
            // Clears any children declared in the layout so the row holds only the three buttons
            // built below.
            menuLayout.RemoveAllViews();
            
            // Width 0 with weight 1 makes the three buttons split the row equally; all three share
            // this one params instance.
            var params1 = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, 1f);
            FontColorOption = new FontColorOptionButton(Context) { LayoutParameters = params1 };
            FontFamilyOption = new FontOptionButton(Context) { LayoutParameters = params1 };
            FontSizeOption = new FontSizeOptionButton(Context) { LayoutParameters = params1 };
            // The order of AddView calls, not the order of creation, sets the left-to-right order:
            // family, size, color.
            menuLayout.AddView(FontFamilyOption);
            menuLayout.AddView(FontSizeOption);
            menuLayout.AddView(FontColorOption);
            
            // Subscriptions are disposed through disposeBag when the fragment deactivates and are
            // made again on the next activation.
            this.WhenActivated(disposeBag =>
            {
                this.WhenAnyValue(v => v.ViewModel!.FontColor)
                    .Subscribe((fontColor) =>
                    {
                        // Rebuilding from R, G and B alone drops the alpha channel, so the swatch
                        // is always opaque; for example 0x80FF0000 becomes opaque red (255, 0, 0).
                        var color = new Color(fontColor);
                        var backgroundColor = new Color(color.R,color.G,color.B);
                        FontColorOption.IconComponent.SetColorToBackgrounds(backgroundColor);
                    })
                    .DisposeWith(disposeBag);
                
                // Size changes are moved to the main thread before the label text is set.
                this.WhenAnyValue(v => v.ViewModel!.FontSize)
                    .ObserveOn(RxApp.MainThreadScheduler)
                    .Subscribe((Core.ViewModels.Postcard.Verso.Customization.Menu.Options.Models.FontSize size) =>
                    {
                        FontSizeOption.IconComponent.Text = size.Title();
                    })
                    .DisposeWith(disposeBag);

                this.WhenAnyValue(v => v.ViewModel!.FontFamily)
                    .Subscribe((Core.ViewModels.Postcard.Verso.Customization.Menu.Options.Models.FontFamily fontFamily) =>
                    {
                        FontHelper.SetTypeFace(FontFamilyOption.IconComponent, fontFamily.ToPlatformName(), Resources, Context.PackageName);
                        // This must run after SetTypeFace, which replaces the typeface; passing
                        // the current typeface with Bold keeps the chosen family and adds the bold
                        // style.
                        FontFamilyOption.IconComponent.SetTypeface(FontFamilyOption.IconComponent.Typeface, TypefaceStyle.Bold);
                    })
                    .DisposeWith(disposeBag);
            }, null);
            
            return view;
        }

        /// <summary>
        /// On each activation, clicking the family button replaces the contents of
        /// fragment_container_view with destination and adds the transaction to the back stack, so
        /// Back returns to this menu.
        /// </summary>
        public void SetUpFontFamilyNavigation(FragmentManager manager, ReactiveFragment destination)
        {
            this.WhenActivated(disposeBag =>
            {
                FontFamilyOption.Events()
                    .Click
                    .Select(_ => Unit.Default)
                    .Subscribe(_ =>
                    {
                        manager
                            .BeginTransaction()
                            .Replace(Resource.Id.fragment_container_view, destination)
                            .AddToBackStack(null)
                            .Commit();
                    })
                    .DisposeWith(disposeBag);
            }, null);
        }
        
        /// <summary>
        /// Works like SetUpFontFamilyNavigation, but for the size button.
        /// </summary>
        public void SetUpFontSizeNavigation(FragmentManager manager, ReactiveFragment destination)
        {
            this.WhenActivated(disposeBag =>
            {
                FontSizeOption.Events()
                    .Click
                    .Select(_ => Unit.Default)
                    .Subscribe(_ =>
                    {
                        manager
                            .BeginTransaction()
                            .Replace(Resource.Id.fragment_container_view, destination)
                            .AddToBackStack(null)
                            .Commit();
                    })
                    .DisposeWith(disposeBag);
            }, null);
        }
        
        /// <summary>
        /// Works like SetUpFontFamilyNavigation, but for the color button.
        /// </summary>
        public void SetUpColorNavigation(FragmentManager manager, ReactiveFragment destination)
        {
            this.WhenActivated(disposeBag =>
            {
                FontColorOption.Events()
                    .Click
                    .Select(_ => Unit.Default)
                    .Subscribe(_ =>
                    {
                        manager
                            .BeginTransaction()
                            .Replace(Resource.Id.fragment_container_view, destination)
                            .AddToBackStack(null)
                            .Commit();
                    })
                    .DisposeWith(disposeBag);
            }, null);
        }
    }
}
