/*
 * Lists resource versions and downloads a named file as a stream; IPostcardClient uses this one
 * contract for both overlays and stickers.
 */
using Postcard.Mobile.Api.BindingModels;
using System.Threading;
using System.Threading.Tasks;

namespace Postcard.Mobile.Api.Client.Http.Resources.Interfaces
{
    public interface IResourcesHttpResource
	{
        Task<ResourceVersionsBindingModel> GetVersionsAsync(CancellationToken cancellationToken = default);
		Task<Stream> DownloadAsync(string filename, CancellationToken cancellationToken = default);
	}
}
