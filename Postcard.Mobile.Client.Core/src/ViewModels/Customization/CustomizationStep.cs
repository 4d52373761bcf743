/*
 * Four customization steps; Filter is 0, so it is the default value.
 */
namespace Postcard.Mobile.Client.Core.ViewModels.Customization
{
    public enum CustomizationStep
    {
        Filter,
        Overlay,
        AddText,
        Stickers
    }
}
