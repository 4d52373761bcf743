/*
 * Creates the menu bar's three entries, one per MenuType, and combines their Select commands into
 * SelectedMenu. A view can then react to a tap on any entry through one stream of MenuType values.
 */
using System;
using System.Linq;
using System.Reactive.Linq;

using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.Verso.Customization.Menu.Models;

using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.Verso.Customization.Menu
{
    public class ContentMenuBarViewModel : BaseRxViewModel
    {

        #region Constructors

        public ContentMenuBarViewModel()
        {
            FontFamily = new ContentMenuBarItemViewModel(MenuType.FontFamily);
            FontSize = new ContentMenuBarItemViewModel(MenuType.FontSize);
            FontColor = new ContentMenuBarItemViewModel(MenuType.FontColor);

            // Command results reach only current subscribers, so a tap made before SelectedMenu is
            // subscribed is not replayed.
            SelectedMenu =
                Observable.Merge(
                    FontFamily.Select,
                    FontSize.Select,
                    FontColor.Select);
        }

        #endregion
        
        
        #region Public properties

        public ContentMenuBarItemViewModel FontFamily { get; }
        
        public ContentMenuBarItemViewModel FontSize { get; }
        
        public ContentMenuBarItemViewModel FontColor { get; }

        public IObservable<MenuType> SelectedMenu { get; }

        #endregion
    }
}
