/*
 * Three text sizes with fixed values: S 0, M 1, L 2.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.Verso.Customization.Menu.Options.Models;

public enum FontSize
{
    S = 0,
    M = 1,
    L = 2,
}
