using AutoMapper;
using System.IO.Compression;
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Api.Client;
using Postcard.Mobile.Api.Client.Exceptions;
using Postcard.Mobile.Api.Client.Http.Resources.Interfaces;
using Postcard.Mobile.Client.Core.Models.Resources;
using Postcard.Mobile.Client.Core.Services.Interfaces;
using Postcard.Mobile.Client.Core.Settings.Interfaces;

namespace Postcard.Mobile.Client.Core.Services
{
    public abstract class ResourceService : IResourceService
    {
        protected IPostcardClient Client { get; }
        protected IMapper Mapper { get; }
        protected IClientAppSettings ClientAppSettings { get; }

        private IResourcesHttpResource ResourceHttpResource { get; }

        private readonly int UpdateFrequency = 24 * 60 * 60;

        /// <summary>
        /// Constructor
        /// </summary>
        public ResourceService(
            IPostcardClient client,
            IMapper mapper,
            IClientAppSettings clientAppSettings)
        {
            this.Client = client;
            Mapper = mapper;
            ClientAppSettings = clientAppSettings;
            ResourceHttpResource = GetResourcesHttpResource();
        }

        /// <summary>
        /// Gets resource http client resource
        /// </summary>
        public abstract IResourcesHttpResource GetResourcesHttpResource();

        /// <summary>
        /// Gets the last time when the resources version checking has been updated
        /// </summary>
        public abstract DateTime LastVersionUpdateDate { get; }

        /// <summary>
        /// Saves the last time when the resources version checking has been updated
        /// </summary>
        public abstract void SaveLastVersionUpdateDate(DateTime dateTime);

        /// <summary>
        /// Define the current resources version that this client application can use
        /// </summary>
        public abstract string Version { get; }

        /// <summary>
        /// Retrieves the last resources versions
        /// </summary>
        public async Task<ResourceVersion> GetVersionAsync(CancellationToken cancellationToken = default)
        {
            DateTime lastVersionUpdateDate = LastVersionUpdateDate;
            uint d = (uint)(DateTime.UtcNow - lastVersionUpdateDate).TotalSeconds;

            if (d > UpdateFrequency || d == 0)
            {
                var resourceVersions
                    = await ResourceHttpResource.GetVersionsAsync(cancellationToken);

                if (resourceVersions.Versions?.ContainsKey(Version) != true)
                {
                    throw new ResourcesNotCompatibleVersionException();
                }

                return Mapper.Map<ResourceVersionBindingModel, ResourceVersion>(resourceVersions.Versions[Version]);
            }

            return GetLastVersionFromCache();
        }

        /// <summary>
        /// Downloads resources
        /// </summary>
        public async Task DownloadAsync(string filename, string atPath, CancellationToken cancellationToken = default)
        {
            using (var content = await ResourceHttpResource.DownloadAsync(filename, cancellationToken))
            using (var zipArchive = new ZipArchive(content))
            {
                zipArchive.ExtractToDirectory(atPath);
            }

            SaveLastVersionUpdateDate(DateTime.UtcNow);
        }

        /// <summary>
        /// Gets the last resources version downloaded
        /// </summary>
        public abstract ResourceVersion GetLastVersionFromCache();
    }
}
