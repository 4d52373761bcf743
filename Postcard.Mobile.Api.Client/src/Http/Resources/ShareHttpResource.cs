/*
 * Posts a Facebook sharing model to api/share/Facebook, throws through EnsureSuccessStatusCode on
 * a failure status, and otherwise returns the raw response.
 */
using Flurl;
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Api.Client.Http.Resources.Interfaces;
using Postcard.Mobile.Api.Client.Http.Resources.Response;

namespace Postcard.Mobile.Api.Client.Http.Resources
{
	public class ShareHttpResource : HttpResource, IShareHttpResource
	{
		public ShareHttpResource(HttpPostcardClient client, string relativeUri) : base(client, relativeUri)
		{
		}

		public async Task<HttpResourceResponse> ShareFacebookAsync(FacebookSharingBindingModel bindingModel, CancellationToken cancellationToken = default)
		{
			return (await _PostAsync(baseUri => baseUri.AppendPathSegment("Facebook"), bindingModel, cancellationToken: cancellationToken)).EnsureSuccessStatusCode();
		}
	}
}
