/*
 * Adds the stored session cookie to each outgoing request, then passes the request down the
 * handler chain.
 */
using System.Net.Http;
using Postcard.Mobile.Api.Client.Http.Interfaces;

namespace Postcard.Mobile.Api.Client.Http.Handlers
{
	public class CookieDelegatingHandler : DelegatingHandler
	{
		private ICookieStore CookieStore { get; }

		public CookieDelegatingHandler(ICookieStore cookieStore)
		{
			CookieStore = cookieStore;
		}

		protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
		{
			var cookie = await CookieStore.RetrieveAsync(cancellationToken);

			// The header is skipped when the store returns no cookie or one whose Values is null.
			if (cookie?.Values is not null)
			{
				request.Headers.Add("Cookie", $"{cookie.Name}={cookie.Values}");
			}

			return await base.SendAsync(request, cancellationToken);
		}
	}
}
