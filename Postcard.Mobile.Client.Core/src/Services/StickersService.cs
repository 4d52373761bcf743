/*
 * Adapts the shared resource service to stickers. It names the API resource to fetch and declares
 * version "2". It also reads and writes the sticker-specific last-update date and cached version
 * in the client app settings.
 */
using System;
using Postcard.Mobile.Api.Client;
using Postcard.Mobile.Api.Client.Http.Resources.Interfaces;
using AutoMapper;
using Postcard.Mobile.Client.Core.Models.Resources;
using Postcard.Mobile.Client.Core.Settings.Interfaces;

namespace Postcard.Mobile.Client.Core.Services
{
    public class StickersService : ResourceService
    {
        public StickersService(IPostcardClient client, IMapper mapper, IClientAppSettings clientAppSettings)
            : base(client, mapper, clientAppSettings)
        {   
        }

        public override string Version => "2";

        public override IResourcesHttpResource GetResourcesHttpResource() => Client.Stickers;

        public override DateTime LastVersionUpdateDate => ClientAppSettings.LastStickersVersionUpdateDate;

        /// <summary>
        /// Writes the same settings property that LastVersionUpdateDate reads.
        /// </summary>
        public override void SaveLastVersionUpdateDate(DateTime dateTime) => ClientAppSettings.LastStickersVersionUpdateDate = dateTime;

        public override ResourceVersion GetLastVersionFromCache() => ClientAppSettings.StickersVersion;
    }
}
