/*
 * Declares resource access: reading a ResourceVersion and downloading a file by name to a given
 * path, both cancellable.
 */
using Postcard.Mobile.Client.Sydatia.Core.Models.Resources;

namespace Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces
{
    public interface IResourceService
    {
        Task<ResourceVersion> GetVersionAsync(CancellationToken cancellationToken = default);
        Task DownloadAsync(string filename, string atPath, CancellationToken cancellationToken = default);
    }
}
