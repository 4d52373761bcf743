/*
 * Turns an HTTP 426 Upgrade Required response into ObsoleteAppVersionApiException, so callers
 * never receive that response object; every other status passes through untouched.
 */
using System.Net;
using System.Net.Http;
using Postcard.Mobile.Api.Client.Exceptions;

namespace Postcard.Mobile.Api.Client.Http.Handlers
{
	public class ObsoleteAppVersionExceptionHandler : DelegatingHandler
	{
		protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
		{
			var response = await base.SendAsync(request, cancellationToken);

			if (response.StatusCode == HttpStatusCode.UpgradeRequired)
			{
				// RequiredVersion is the first X-Required-Version header value, or null when that
				// header is absent.
				throw new ObsoleteAppVersionApiException(response.Headers.TryGetValues("X-Required-Version", out var required) ? required.FirstOrDefault() : null);
			}

			return response;
		}
	}
}
