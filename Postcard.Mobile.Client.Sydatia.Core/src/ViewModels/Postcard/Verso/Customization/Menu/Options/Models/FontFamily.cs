/*
 * Lists five text font families with fixed values from 0 to 4.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.Verso.Customization.Menu.Options.Models;

public enum FontFamily
{
    IndieFlower = 0,
    Lora = 1,
    NotoSerif = 2,
    OpenSans = 3,
    Poppins = 4,
}
