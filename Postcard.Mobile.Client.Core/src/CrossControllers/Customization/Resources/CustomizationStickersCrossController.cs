/*
 * Adapts the generic customization resource controller to stickers. The base class does the shared
 * work, and this subclass supplies the resource names, the stickers service, the cached version
 * stored in client app settings, and the transform type used for a sticker. Saving a version maps
 * it into the stickers-specific settings type, and deleting the cache clears that version and
 * moves the last update time forward.
 */
using AutoMapper;
using Quaritro.Xamarin.CrossPlatform;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;
using Microsoft.Extensions.DependencyInjection;
using Postcard.Mobile.Client.Core.Models.Resources;
using Postcard.Mobile.Client.Core.Services;
using Postcard.Mobile.Client.Core.Services.Interfaces;
using Postcard.Mobile.Client.Core.Settings.Interfaces;
using Postcard.Mobile.Client.Core.ViewModels.Customization.Resources;
using System;

namespace Postcard.Mobile.Client.Core.CrossControllers.Customization.Resources
{
    public class CustomizationStickersCrossController :
        CustomizationResourceCrossController<CustomizationStickersViewModel, StickerSubject, Sticker>
    {
        public override string ResourceDocumentName => "Stickers";
        public override string ResourceJsonName => "stickers";
        public override string ResourceItemFileName => "sticker";
        
        public CustomizationStickersCrossController(ICardFolderService cardFolderService,
            IClientAppSettings appSettings,
            IDispatcherHelper dispatcherHelper,
            IConnectivityService connectivityService,
            IMapper mapper,
            ICrashTrackerService crashTrackerService) :
            base(cardFolderService, appSettings, dispatcherHelper, connectivityService, mapper, crashTrackerService)
        {
        }

        public override IResourceService GetResourceService()
        {
            // The service is looked up from the global service locator on each call instead of
            // being injected through the constructor.
            return ServiceLocator.Current.GetService<StickersService>();
        }

        public override ResourceVersion GetVersionFromCache()
        {
            return ClientAppSettings.StickersVersion;
        }

        public override void SaveVersionToCache(ResourceVersion resourceVersion)
        {
            // The settings property holds the stickers-specific StickersVersion type, so the
            // general ResourceVersion is converted through AutoMapper before it is stored.
            var stickersVersion = Mapper.Map<StickersVersion>(resourceVersion);
            ClientAppSettings.StickersVersion = stickersVersion;
        }

        public override void DeleteCacheVersion()
        {
            ClientAppSettings.StickersVersion = null;
            // The update time is pushed into the future, not cleared, and uses UTC: a call at
            // 10:00 UTC stores 10:00 UTC on the following day.
            ClientAppSettings.LastStickersVersionUpdateDate = DateTime.UtcNow.AddDays(1);
        }
        
        public override Type TypeOfTransform()
        {
            // A sticker becomes a DrawImageTransform, and IsEditableTransform below marks that
            // transform as editable.
            return typeof(DrawImageTransform);
        }

        public override bool IsEditableTransform => true;
    }
}
