/*
 * Adapts the shared resource service to stickers. It asks for version key "2" from the client's
 * sticker endpoint and reads and saves the sticker update date and cached version through app
 * settings.
 */
using AutoMapper;
using Postcard.Mobile.Api.Client;
using Postcard.Mobile.Api.Client.Http.Resources.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Models.Resources;
using Postcard.Mobile.Client.Sydatia.Core.Settings.Interfaces;

namespace Postcard.Mobile.Client.Sydatia.Core.Services.Resources;

public class StickersService(IPostcardClient client, IMapper mapper, IClientAppSettings clientAppSettings) : ResourceService(client, mapper, clientAppSettings)
{
    public override string Version => "2";

    /// <summary>
    /// Invoked inside the base constructor once Client has been assigned, so Client is available
    /// here.
    /// </summary>
    public override IResourcesHttpResource GetResourcesHttpResource()
    {
        return Client.Stickers;
    }

    public override DateTime LastVersionUpdateDate => ClientAppSettings.LastStickersVersionUpdateDate;

    public override void SaveLastVersionUpdateDate(DateTime dateTime)
    {
        ClientAppSettings.LastStickersVersionUpdateDate = dateTime;
    }

    public override ResourceVersion GetLastVersionFromCache()
    {
        return ClientAppSettings.StickersVersion;
    }
}
