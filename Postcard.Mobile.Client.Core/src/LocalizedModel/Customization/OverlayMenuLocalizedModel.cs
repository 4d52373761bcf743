/*
 * Holds the single string shown when the overlay menu has nothing to list.
 */
namespace Postcard.Mobile.Client.Core.LocalizedModel.Customization
{
    public class OverlayMenuLocalizedModel
    {
        public string CustomizationOverlayEmpty => L.customization_overlay_empty;
    }
}
