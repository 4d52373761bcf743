using Postcard.Mobile.Client.Core.Models.Resources;

namespace Postcard.Mobile.Client.Core.Services.Interfaces
{
    /// <summary>
    ///     Interface for Resource service.
    /// </summary>
    public interface IResourceService
    {
        /// <summary>
        ///     Get the version of resources available on the server.
        /// </summary>
        Task<ResourceVersion> GetVersionAsync(CancellationToken cancellationToken = default);

        /// <summary>
        ///     Download resources from server with provided file name
        /// </summary>
        /// <param name="filename"> Name of File </param>
        /// <param name="atPath"> Path where the zip is saved </param>
        Task DownloadAsync(string filename, string atPath, CancellationToken cancellationToken = default);
    }
}
