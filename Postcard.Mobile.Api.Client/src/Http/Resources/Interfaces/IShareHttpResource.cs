/*
 * Posts a Facebook sharing model to the server and returns the generic HttpResourceResponse;
 * cancellation is optional.
 */
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Api.Client.Http.Resources.Response;
using System.Threading;
using System.Threading.Tasks;

namespace Postcard.Mobile.Api.Client.Http.Resources.Interfaces
{
	public interface IShareHttpResource
	{
		Task<HttpResourceResponse> ShareFacebookAsync(FacebookSharingBindingModel bindingModel, CancellationToken cancellationToken = default);
	}
}
