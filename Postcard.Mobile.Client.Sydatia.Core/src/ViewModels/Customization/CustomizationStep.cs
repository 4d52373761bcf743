/*
 * Lists the four customization steps, with Filter as 0.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Customization
{
    public enum CustomizationStep
    {
        Filter,
        Overlay,
        AddText,
        Stickers
    }
}
