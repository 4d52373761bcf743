/*
 * Builds an overlay subject titled with the overlay-empty text and holding one default Overlay.
 * Creating that Overlay runs ResourceItem's language lookup, so both the localized model and
 * IAppConfigurationService must be registered before this constructor runs.
 */
using System.Collections.Generic;
using Quaritro.Xamarin.CrossPlatform;
using Microsoft.Extensions.DependencyInjection;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Customization;

namespace Postcard.Mobile.Client.Sydatia.Core.Models.Resources.Overlay
{
    public class OverlaySubject : ResourceSubject<Overlay>
    {
        /// <summary>
        /// The model is resolved through ServiceLocator on every read, not stored.
        /// </summary>
        private OverlayMenuLocalizedModel LocalizedModel => ServiceLocator.Current.GetService<OverlayMenuLocalizedModel>();

        public OverlaySubject()
        {
            Title = LocalizedModel.CustomizationOverlayEmpty;
            // This list replaces the empty list set by the base constructor. The lone Overlay has
            // no BaseUrl, so its Image and Thumbnail getters return null.
            Items = new List<Overlay>()
            {
                new Overlay()
            };
        }
    }
}
