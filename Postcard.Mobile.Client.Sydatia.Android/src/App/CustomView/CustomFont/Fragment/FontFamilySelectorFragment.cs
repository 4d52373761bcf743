/*
 * Builds one button per font family option, showing the sample text "Aa" in that family's
 * typeface. The button is bold, and its selected state follows the option's Selected flag. A click
 * invokes the option's Select command. Subscriptions are tied to the given CompositeDisposable,
 * and the button is appended to ButtonLayout in call order.
 */
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Disposables.Fluent;
using System.Reactive.Linq;
using Android.Graphics;
using Android.Widget;
using AndroidX.AppCompat.Content.Res;
using Postcard.Mobile.Client.Sydatia.Android.App.CustomView.CustomFont.Components;
using Postcard.Mobile.Client.Sydatia.Android.App.CustomView.CustomFont.Fragment.Bases;
using Postcard.Mobile.Client.Sydatia.Android.Helpers.TextViews;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.Verso.Customization.Helpers;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.Verso.Customization.Menu.Options;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.Verso.Customization.Menu.Options.Models;
using ReactiveMarbles.ObservableEvents;
using ReactiveUI;

namespace Postcard.Mobile.Client.Sydatia.Android.App.CustomView.CustomFont.Fragment;

public class FontFamilySelectorFragment: CustomFontSelectorBaseFragment<FontFamily>
{
    protected override void CreateButton(CompositeDisposable disposable, LinearLayout.LayoutParams dimen, TextOptionItemViewModel<FontFamily> vm)
    {
        // This uses the same text button style as the size selector, so family and size buttons
        // look alike.
        var button = StylizedTextButtonHelper.GetFontSizeTextButton(Context!);
        button.LayoutParameters = dimen;

        vm
            .WhenAnyValue(buttonVm => buttonVm.Option)
            .Subscribe((FontFamily fontFamily) =>
            {
                // The typeface is resolved from the family's platform name through the app's
                // resources and package name; bold is applied afterwards because this call
                // replaces the typeface.
                FontHelper.SetTypeFace(button, fontFamily.ToPlatformName(), Resources, Context.PackageName);
                button.SetTypeface(button.Typeface, TypefaceStyle.Bold);
                // The label is fixed, so the buttons differ only by typeface.
                button.Text = "Aa";
            })
            .DisposeWith(disposable);
            
        // Selected is pushed into IsSelected whenever it changes, so the highlight follows the
        // view model.
        vm
            .WhenAnyValue(buttonVm => buttonVm.Selected)
            .BindTo(button, bn => bn.IsSelected)
            .DisposeWith(disposable);

        // Clicks become Unit values that run the option's Select command.
        button
            .Events()
            .Click
            .Select(_ => Unit.Default)
            .InvokeCommand(vm.Select)
            .DisposeWith(disposable);
        
        ButtonLayout.AddView(button);
    }
}
