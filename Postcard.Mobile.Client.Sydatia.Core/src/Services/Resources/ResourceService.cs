using System.IO.Compression;
using AutoMapper;
using Postcard.Mobile.Api.Client;
using Postcard.Mobile.Api.Client.Exceptions;
using Postcard.Mobile.Api.Client.Http.Resources.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Models.Resources;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Settings.Interfaces;

namespace Postcard.Mobile.Client.Sydatia.Core.Services.Resources;

public abstract class ResourceService : IResourceService
{
    protected IPostcardClient Client { get; }
    protected IMapper Mapper { get; }
    protected IClientAppSettings ClientAppSettings { get; }
    private IResourcesHttpResource ResourceHttpResource { get; }
    private readonly int UpdateFrequency = 24 * 60 * 60;

    public ResourceService(
        IPostcardClient client,
        IMapper mapper,
        IClientAppSettings clientAppSettings)
    {
        Client = client;
        Mapper = mapper;
        ClientAppSettings = clientAppSettings;
        ResourceHttpResource = GetResourcesHttpResource();
    }

    /// <summary>
    /// Get resources version
    /// </summary>
    /// <param name="cancellationToken">cancellationToken to cancel this action</param>
    /// <returns>object containing resource version code and urls</returns>
    /// <exception cref="ResourcesNotCompatibleVersionException"></exception>
    public async Task<ResourceVersion> GetVersionAsync(CancellationToken cancellationToken = default)
    {
        // Get the last update date
        var lastVersionUpdateDate = LastVersionUpdateDate;

        // Get the number of second since last change
        var diffInSecond = (uint)(DateTime.UtcNow - lastVersionUpdateDate).TotalSeconds;

        // Check if an update is needed (if last check is older than x seconds).
        // if 0, resources has never been loaded, force to get the new datas from server else use cache version
        if (diffInSecond > UpdateFrequency || diffInSecond == 0)
        {
            // Get version from the server
            var json = await ResourceHttpResource.GetVersionsAsync(cancellationToken);

            // Force the client to update is resource to a new version
            if (json.Versions?.ContainsKey(Version) != true)
            {
                throw new ResourcesNotCompatibleVersionException();
            }

            // Map the server result to ResourceVersion
            return Mapper.Map<ResourceVersion>(json.Versions[Version]);
        }

        // Get version from last saved version
        return GetLastVersionFromCache();
    }

    /// <summary>
    /// Download resource package file
    /// </summary>
    /// <param name="filename">filename of the resource pack</param>
    /// <param name="atPath">where the resource pack file will be saved</param>
    /// <param name="cancellationToken">cancellationToken to cancel this action</param>
    /// <see href="https://stackoverflow.com/a/40531234"/>
    public async Task DownloadAsync(string filename, string atPath, CancellationToken cancellationToken = default)
    {
        using var stream = await ResourceHttpResource.DownloadAsync(filename, cancellationToken);
        using var zipFile = new ZipArchive(stream);
        zipFile.ExtractToDirectory(atPath);

        SaveLastVersionUpdateDate(DateTime.UtcNow);
    }

    public abstract string Version { get; }
    public abstract IResourcesHttpResource GetResourcesHttpResource();
    public abstract DateTime LastVersionUpdateDate { get; }
    public abstract void SaveLastVersionUpdateDate(DateTime dateTime);
    public abstract ResourceVersion GetLastVersionFromCache();
}
