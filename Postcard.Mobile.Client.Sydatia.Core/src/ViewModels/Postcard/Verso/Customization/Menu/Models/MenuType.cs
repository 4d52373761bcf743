/*
 * Names the verso text menus with fixed values: family 0, size 1, color 2.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.Verso.Customization.Menu.Models;

public enum MenuType
{
    FontFamily = 0,
    FontSize = 1,
    FontColor = 2
}
