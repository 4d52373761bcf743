/*
 * Configures the generic customization-resource controller for sticker artwork. The overrides give
 * the names used for the stickers document, JSON and item files, mark the resulting transforms as
 * editable, and fix the transform type to DrawImageTransform. The resource service is fetched from
 * the service locator on each call. The sticker version cache lives in client app settings, where
 * it is read, written through AutoMapper, and cleared.
 */
using AutoMapper;
using Quaritro.Xamarin.CrossPlatform;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;
using Microsoft.Extensions.DependencyInjection;
using Postcard.Mobile.Client.Sydatia.Core.Models.Resources;
using Postcard.Mobile.Client.Sydatia.Core.Services;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Services.Resources;
using Postcard.Mobile.Client.Sydatia.Core.Settings.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Customization.Resources;
using Postcard.Mobile.Client.Sydatia.Core.Models.Resources.Sticker;

namespace Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Customization.Resources
{
    public class CustomizationStickersCrossController : CustomizationResourceCrossController<
                                                        CustomizationStickersViewModel, StickerSubject, Sticker>
    {
        public CustomizationStickersCrossController(
              ICardFolderService cardFolderService
            , IClientAppSettings appSettings
            , IDispatcherHelper dispatcherHelper
            , IConnectivityService connectivityService
            , IMapper mapper
            , ICrashTrackerService crashTrackerService
            )
            : base(
                  cardFolderService
                , appSettings
                , dispatcherHelper
                , connectivityService
                , mapper
                , crashTrackerService
                )
        { }

        public override string ResourceDocumentName
        {
            get { return "Stickers"; }
        }

        public override string ResourceJsonName
        {
            get { return "stickers"; }
        }

        public override string ResourceItemFileName
        {
            get { return "sticker"; }
        }

        public override bool IsEditableTransform
        {
            get { return true; }
        }

        public override IResourceService GetResourceService()
        {
            // The service comes from the global ServiceLocator on each call rather than from the
            // constructor's injected services.
            return ServiceLocator.Current.GetService<StickersService>();
        }

        public override ResourceVersion GetVersionFromCache()
        {
            return ClientAppSettings.StickersVersion;
        }

        public override void SaveVersionToCache(ResourceVersion resourceVersion)
        {
            // The shared ResourceVersion is mapped to StickersVersion because that is the type the
            // StickersVersion setting holds.
            var version = Mapper.Map<StickersVersion>(resourceVersion);
            ClientAppSettings.StickersVersion = version;
        }

        public override void DeleteCacheVersion()
        {
            // Clearing the cached version and moving the last-update date forward happen together,
            // so both settings change in one call.
            ClientAppSettings.StickersVersion = null;
            // The stored date is one day after the current UTC time, not the time of deletion.
            ClientAppSettings.LastStickersVersionUpdateDate = DateTime.UtcNow.AddDays(1);
        }

        public override Type TypeOfTransform()
        {
            return typeof(DrawImageTransform);
        }
    }
}
