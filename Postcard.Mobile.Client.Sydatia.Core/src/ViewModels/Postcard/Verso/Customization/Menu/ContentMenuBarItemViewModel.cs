/*
 * Represents one entry of the menu bar for a given MenuType: its localised title, and a Select
 * command that emits that same MenuType when executed.
 */
using System;
using System.Reactive;

using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.Verso.Customization.Menu.Models;

using ReactiveUI;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.Verso.Customization.Menu
{
    public class ContentMenuBarItemViewModel : BaseRxViewModel
    {
        public ContentMenuBarItemViewModel(
            MenuType menuType)
        {
            this.Select =
                ReactiveCommand.Create(() => menuType);

            // Only the three known menu types have a title. Any other value throws from the
            // constructor, so an item for it can never be built.
            Title =
                menuType switch
                {
                    MenuType.FontFamily => L.custom_font_menu_font_family_title,
                    MenuType.FontSize => L.custom_font_menu_font_size_title,
                    MenuType.FontColor => L.custom_font_menu_font_color_title,
                    _ => throw new ArgumentOutOfRangeException(nameof(menuType), menuType, null)
                };
        }

        public ReactiveCommand<Unit, MenuType> Select { get; }
        public string Title { get; }
    }
}
