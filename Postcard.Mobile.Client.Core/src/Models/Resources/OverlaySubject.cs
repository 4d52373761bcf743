/*
 * Defines the overlay subject. Its constructor replaces the base defaults with a localized title
 * and a list seeded with one blank Overlay.
 */
using Postcard.Mobile.Client.Core.LocalizedModel.Customization;
using System.Collections.Generic;
using Microsoft.Extensions.DependencyInjection;
using Quaritro.Xamarin.CrossPlatform;

namespace Postcard.Mobile.Client.Core.Models.Resources
{
    public class OverlaySubject : ResourceSubject<Overlay>
    {
        /// <summary>
        /// Resolved from the service locator on every read, so OverlayMenuLocalizedModel must be
        /// registered before any OverlaySubject is built.
        /// </summary>
        private OverlayMenuLocalizedModel LocalizedModel => ServiceLocator.Current.GetService<OverlayMenuLocalizedModel>();

        public OverlaySubject()
        {
            Title = LocalizedModel.CustomizationOverlayEmpty;
            // The seeded Overlay has no image, thumbnail or BaseUrl assigned, so both of its URL
            // getters return null.
            Items = new List<Overlay> { new Overlay() };
        }
    }
}
