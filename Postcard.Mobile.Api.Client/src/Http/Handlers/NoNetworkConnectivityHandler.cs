/*
 * Turns any HttpRequestException from the inner handlers into NoNetworkConnectivityException and
 * keeps the original as its inner exception; cancellation and other exceptions pass through
 * unchanged.
 */
using System.Net.Http;
using Postcard.Mobile.Api.Client.Exceptions;

namespace Postcard.Mobile.Api.Client.Http.Handlers
{
	public class NoNetworkConnectivityHandler : DelegatingHandler
	{
		protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
		{
			try
			{
				return await base.SendAsync(request, cancellationToken);
			}
			catch (HttpRequestException e)
			{
				throw new NoNetworkConnectivityException("The server could not be reached.", e);
			}
		}
	}
}
