/*
 * Sets up the generic resource cross controller for overlays. It supplies the document, JSON and
 * item file names, the resource service, the transform type and the place where the cached version
 * lives. The cached version is kept in ClientAppSettings.OverlaysVersion, written through
 * AutoMapper and set to null on delete. Overlay transforms are reported as not editable.
 */
using AutoMapper;
using Quaritro.Xamarin.CrossPlatform;
using Microsoft.Extensions.DependencyInjection;
using Postcard.Mobile.Client.Core.Models.Resources;
using Postcard.Mobile.Client.Core.Services;
using Postcard.Mobile.Client.Core.Services.Interfaces;
using Postcard.Mobile.Client.Core.Settings.Interfaces;
using Postcard.Mobile.Client.Core.ViewModels.Customization.Resources;
using System;
namespace Postcard.Mobile.Client.Core.CrossControllers.Customization.Resources
{
    public class CustomizationOverlayCrossController : CustomizationResourceCrossController<CustomizationOverlayViewModel, OverlaySubject, Models.Resources.Overlay>
    {
        public CustomizationOverlayCrossController(
            ICardFolderService cardFolderService,
            IClientAppSettings appSettings,
            IDispatcherHelper dispatcherHelper,
            IConnectivityService connectivityService,
            IMapper mapper,
            ICrashTrackerService crashTrackerService) : base(
                cardFolderService,
                appSettings,
                dispatcherHelper,
                connectivityService,
                mapper,
                crashTrackerService)
        {
        }
        public override string ResourceDocumentName { get => "Overlays"; }
        public override string ResourceJsonName { get => "overlays"; }
        public override string ResourceItemFileName { get => "overlay"; }
        public override bool IsEditableTransform { get => false; }
        public override IResourceService GetResourceService()
        {
            // Resolved from the service locator on each call rather than taken from the
            // constructor.
            return ServiceLocator.Current.GetService<OverlaysService>()!;
        }
        public override ResourceVersion GetVersionFromCache()
        {
            return ClientAppSettings.OverlaysVersion;
        }
        /// <summary>
        /// Converts the generic ResourceVersion to the overlay-specific settings type before
        /// storing it.
        /// </summary>
        public override void SaveVersionToCache(ResourceVersion resourceVersion)
        {
            // We need to setup the cache version
            OverlaysVersion cacheResource = Mapper.Map<OverlaysVersion>(resourceVersion);
            // saving
            ClientAppSettings.OverlaysVersion = cacheResource;
        }
        /// <summary>
        /// Clearing OverlaysVersion marks the cache as absent. The update date is also moved one
        /// day ahead, so deleting at 10:00 UTC stores 10:00 UTC of the next day and pushes back the
        /// next automatic update.
        /// </summary>
        public override void DeleteCacheVersion()
        {
            // mark cache as not existing
            ClientAppSettings.OverlaysVersion = null;
            // avoid auto-updating that may cause erasing last error
            ClientAppSettings.LastOverlaysVersionUpdateDate = DateTime.UtcNow.AddDays(1);
        }
        /// <summary>
        /// Tells the base class which photo editor transform type carries an overlay.
        /// </summary>
        public override Type TypeOfTransform()
        {
            return typeof(Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.DrawImageOvelayTransform);
        }
    }
}
