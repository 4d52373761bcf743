/*
 * Builds the three option menus behind the text-customisation bar and mirrors each menu's current
 * choice as a read-only property. Font sizes and families list every enum value. Colours come from
 * the add-text colour groups, which are flattened to integers. Each menu's SelectedValue is
 * tracked with WhenAnyValue and exposed through ToPropertyEx, and OnSave merges the menus' Save
 * commands into one stream.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;

using DynamicData.Kernel;

using Postcard.Mobile.Client.Sydatia.Core.Models;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Customization;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.Verso.Customization.Helpers;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.Verso.Customization.Menu;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.Verso.Customization.Menu.Options.Children;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.Verso.Customization.Menu.Options.Models;

using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.Verso.Customization
{
    public class CustomizationBarViewModel : BaseRxViewModel
    {
        #region Constructors

        /// <summary>
        /// The defaults seed both the menus and the initial values of the mirrored properties, so
        /// FontSize, FontColor and FontFamily hold the passed values before any selection arrives.
        /// If fontColor is not in the colour list, the colour menu's SelectedIndex becomes -1,
        /// because IndexOf finds no match.
        /// </summary>
        public CustomizationBarViewModel(
            FontSize fontSize = FontSize.M,
            int fontColor = 0,
            FontFamily fontFamily = FontFamily.IndieFlower)
        {
            ContentMenuBarViewModel = new ContentMenuBarViewModel();
            var fontSizes = Enum.GetValues(typeof(FontSize)).Cast<FontSize>().AsList();
            FontSizeOptionsMenu = new TextOptionsMenuViewModel<FontSize>(
                fontSizes,
                fontSize);
            
            // Each group of colours is flattened into one list, and every item's Color is turned
            // into an int. The two FlatColor constants are filtered out, so those colours are
            // never offered in the menu.
            var fontColors = new AddTextViewModel()
                .Colors
                .SelectMany(items =>
                {
                    return items
                        .Select(item =>
                        {
                            return item.Color.ToInt();
                        })
                        .Where(colorInt =>
                        {
                            return colorInt != FlatColor.White &&
                                   colorInt != FlatColor.Clouds;
                        });
                })
                .AsList();
            FontColorOptionsMenu = new TextOptionsMenuViewModel<int>(
                fontColors,
                fontColor);

            var fontFamilies = Enum.GetValues(typeof(FontFamily))
                .Cast<FontFamily>()
                .AsList();
            FontFamilyOptionsMenu = new TextOptionsMenuViewModel<FontFamily>(
                fontFamilies,
                fontFamily);

            // Each mirror follows the nested path menu.SelectedValue. It therefore updates when
            // the menu's selection changes, and also if the menu property itself is replaced.
            this
                .WhenAnyValue(vm => vm.FontSizeOptionsMenu.SelectedValue)
                .ToPropertyEx(
                    this, 
                    vm => vm.FontSize,
                    initialValue: fontSize);
         
            this
                .WhenAnyValue(vm => vm.FontColorOptionsMenu.SelectedValue)
                .ToPropertyEx(
                    this,
                    vm => vm.FontColor,
                    initialValue: fontColor);
         
            this
                .WhenAnyValue(vm => vm.FontFamilyOptionsMenu.SelectedValue)
                .ToPropertyEx(
                    this,
                    vm => vm.FontFamily,
                    initialValue: fontFamily);

            // OnSave carries only Unit, so a subscriber learns that some menu saved but not which
            // one. It reads the current choices from FontSize, FontColor and FontFamily.
            OnSave =
                Observable
                    .Merge(
                        FontSizeOptionsMenu.Save,
                        FontColorOptionsMenu.Save,
                        FontFamilyOptionsMenu.Save);
        }

        #endregion


        #region Public properties
        
        public IObservable<Unit> OnSave { get; }
        
        [ObservableAsProperty]
        public FontSize FontSize { get; }

        [ObservableAsProperty]
        public int FontColor { get; }
        
        [ObservableAsProperty]
        public FontFamily FontFamily { get; }

        [Reactive]
        public ContentMenuBarViewModel ContentMenuBarViewModel { get; private set; }

        [Reactive]
        public TextOptionsMenuViewModel<FontSize> FontSizeOptionsMenu { get; private set; }

        [Reactive]
        public TextOptionsMenuViewModel<int> FontColorOptionsMenu { get; private set; }

        [Reactive]
        public TextOptionsMenuViewModel<FontFamily> FontFamilyOptionsMenu { get; private set; }

        #endregion
    }
}
