/*
 * Serves both overlays and stickers: the client creates two instances that differ only in prefix,
 * so this one class lists versions and downloads files under either path.
 */
using Flurl;
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Api.Client.Http.Resources.Interfaces;
using Postcard.Mobile.Api.Client.Http.Resources.Response;

namespace Postcard.Mobile.Api.Client.Http.Resources
{
	public class ResourcesHttpResource : HttpResource, IResourcesHttpResource
	{
		public ResourcesHttpResource(HttpPostcardClient client, string relativeUri) : base(client, relativeUri)
		{
		}

		public Task<ResourceVersionsBindingModel> GetVersionsAsync(CancellationToken cancellationToken = default)
		{
			return _GetAsync(baseUri => baseUri.AppendPathSegment("Versions"), cancellationToken: cancellationToken).As<ResourceVersionsBindingModel>();
		}

		public Task<Stream> DownloadAsync(string filename, CancellationToken cancellationToken = default)
		{
			// Flurl encodes the name as a path segment, so "a b.png" becomes
			// api/stickers/a%20b.png.
			return _GetAsync(baseUri => baseUri.AppendPathSegment(filename), cancellationToken: cancellationToken).AsStream();
		}
	}
}
