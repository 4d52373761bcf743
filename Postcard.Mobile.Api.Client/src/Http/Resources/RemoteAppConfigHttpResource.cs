/*
 * Fetches the remote app configuration with a GET on api/config itself, throws on a failure status
 * and deserializes the body into RemoteAppConfigBindingModel.
 */
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Api.Client.Http.Resources.Interfaces;
using Postcard.Mobile.Api.Client.Http.Resources.Response;

namespace Postcard.Mobile.Api.Client.Http.Resources
{
	public class RemoteAppConfigHttpResource : HttpResource, IRemoteAppConfigHttpResource
	{
		public RemoteAppConfigHttpResource(HttpPostcardClient client, string relativeUri) : base(client, relativeUri)
		{
		}

		public Task<RemoteAppConfigBindingModel> RemoteConfigAsync(CancellationToken cancellationToken)
		{
			return _GetAsync(cancellationToken: cancellationToken).As<RemoteAppConfigBindingModel>();
		}
	}
}
