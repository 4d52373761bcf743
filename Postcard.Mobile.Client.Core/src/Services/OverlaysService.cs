using AutoMapper;
using Postcard.Mobile.Api.Client;
using Postcard.Mobile.Api.Client.Http.Resources.Interfaces;
using Postcard.Mobile.Client.Core.Models.Overlays;
using Postcard.Mobile.Client.Core.Models.Resources;
using Postcard.Mobile.Client.Core.Settings.Interfaces;

namespace Postcard.Mobile.Client.Core.Services
{
    public class OverlaysService : ResourceService
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public OverlaysService(
            IPostcardClient client,
            IMapper mapper,
            IClientAppSettings clientAppSettings) 
            : base(client, mapper, clientAppSettings)
        {
        }

        /// <summary>
        /// Define the current overlays version that this client application can use
        /// </summary>
        public override string Version => "2";

        /// <summary>
        /// Gets resource http client resource
        /// </summary>
        public override IResourcesHttpResource GetResourcesHttpResource()
        {
            return Client.Overlays;
        }

        /// <summary>
        /// Gets the last time when the overlays version checking has been updated
        /// </summary>
        public override DateTime LastVersionUpdateDate => ClientAppSettings.LastOverlaysVersionUpdateDate;

        /// <summary>
        /// Saves the last time when the overlays version checking has been updated
        /// </summary>
        public override void SaveLastVersionUpdateDate(DateTime dateTime)
        {
            ClientAppSettings.LastOverlaysVersionUpdateDate = dateTime;
        }

        /// <summary>
        /// Gets the last overlays version downloaded
        /// </summary>
        public override ResourceVersion GetLastVersionFromCache()
        {
            return ClientAppSettings.OverlaysVersion;
        }
    }
}
