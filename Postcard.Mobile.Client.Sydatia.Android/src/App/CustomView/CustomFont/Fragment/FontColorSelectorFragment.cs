/*
 * Builds one color swatch button per font color option. The button's background tracks the
 * option's color, its selected state tracks the option's Selected flag, and a click runs the
 * option's Select command. All subscriptions go into the given CompositeDisposable, so they end
 * when that container is disposed.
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
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.Verso.Customization.Menu.Options;
using ReactiveMarbles.ObservableEvents;
using ReactiveUI;
using Color = Android.Graphics.Color;

namespace Postcard.Mobile.Client.Sydatia.Android.App.CustomView.CustomFont.Fragment;

public class FontColorSelectorFragment: CustomFontSelectorBaseFragment<int>
{
    protected override void CreateButton(CompositeDisposable disposable, LinearLayout.LayoutParams dimen, TextOptionItemViewModel<int> vm)
    {
        var button = StylizedTextButtonHelper.GetColorTextButton(Context);
        button.LayoutParameters = dimen;
            
        vm
            .WhenAnyValue(buttonVm => buttonVm.Option)
            .Subscribe((fontColor) =>
            {
                // The option is an ARGB int; keeping only R, G and B makes the swatch opaque, so
                // an option of 0x4000FF00 is shown as solid green.
                var color = new Color(fontColor);
                var backgroundColor = new Color(color.R, color.G, color.B);
                button.SetColorToBackgrounds(backgroundColor);
            })
            .DisposeWith(disposable);
        
        // Keeps the highlight in step with the view model, so the selection can change without a
        // click on this button.
        vm
            .WhenAnyValue(buttonVm => buttonVm.Selected)
            .BindTo(button, bn => bn.IsSelected)
            .DisposeWith(disposable);

       // Clicks are mapped to Unit because the Select command takes no parameter.
       button
           .Events()
           .Click
           .Select(_ => Unit.Default)
           .InvokeCommand(vm.Select)
           .DisposeWith(disposable);
        
        ButtonLayout.AddView(button);
    }
}
