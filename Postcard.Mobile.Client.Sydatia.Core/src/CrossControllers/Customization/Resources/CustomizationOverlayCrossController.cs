/*
 * Adapts the shared resource controller to overlay decorations. It names the overlay resource
 * documents, resolves the overlay service and stores or clears the cached overlay version in app
 * settings. It also reports the transform type used to draw an overlay, and marks overlays as not
 * editable.
 */
using System;
using AutoMapper;
using Quaritro.Xamarin.CrossPlatform;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;
using Microsoft.Extensions.DependencyInjection;
using Postcard.Mobile.Client.Sydatia.Core.Models.Resources;
using Postcard.Mobile.Client.Sydatia.Core.Models.Resources.Overlay;
using Postcard.Mobile.Client.Sydatia.Core.Services;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Services.Resources;
using Postcard.Mobile.Client.Sydatia.Core.Settings.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Customization.Resources;

namespace Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Customization.Resources
{
    public class CustomizationOverlayCrossController : CustomizationResourceCrossController<CustomizationOverlayViewModel, OverlaySubject, Overlay>
    {
        public CustomizationOverlayCrossController(ICardFolderService cardFolderService, IClientAppSettings appSettings, IDispatcherHelper dispatcherHelper, IConnectivityService connectivityService, IMapper mapper, ICrashTrackerService crashTrackerService) : base(cardFolderService, appSettings, dispatcherHelper, connectivityService, mapper, crashTrackerService)
        { }

        public override string ResourceDocumentName => "Overlays";

        public override string ResourceJsonName => "overlays";

        public override string ResourceItemFileName => "overlay";

        public override bool IsEditableTransform => false;

        /// <summary>
        /// Resolved from the service locator on each call instead of being injected through the
        /// constructor.
        /// </summary>
        public override IResourceService GetResourceService()
        {
            return ServiceLocator.Current.GetService<OverlaysService>();
        }

        public override ResourceVersion GetVersionFromCache()
        {
            return ClientAppSettings.OverlaysVersion;
        }

        public override void SaveVersionToCache(ResourceVersion resourceVersion)
        {
            // The generic version is mapped with AutoMapper to the overlay-specific settings type
            // before it is stored.
            OverlaysVersion version = this.Mapper.Map<OverlaysVersion>(resourceVersion);
            ClientAppSettings.OverlaysVersion = version;
        }

        public override void DeleteCacheVersion()
        {
            ClientAppSettings.OverlaysVersion = null;
            // Besides dropping the cached version, this sets the last-update timestamp to one day
            // after the current UTC time.
            ClientAppSettings.LastOverlaysVersionUpdateDate = DateTime.UtcNow.AddDays(1);
        }

        public override Type TypeOfTransform()
        {
            return typeof(DrawImageOvelayTransform);
        }
    }
}
