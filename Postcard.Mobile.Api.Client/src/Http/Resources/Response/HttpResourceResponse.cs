/*
 * Carries a completed HTTP response together with the resource that issued it, the formatters that
 * can read its body and the call's cancellation token. Every value is stored as given and is
 * read-only after construction.
 */
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Runtime.CompilerServices;

namespace Postcard.Mobile.Api.Client.Http.Resources.Response
{
	public class HttpResourceResponse
	{
		public HttpResourceResponse(HttpResource httpResource, HttpResponseMessage httpResponse, IEnumerable<MediaTypeFormatter>? mediaTypeFormatters, CancellationToken cancellationToken)
		{
			HttpResource = httpResource;

			HttpResponse = httpResponse;

			MediaTypeFormatters = mediaTypeFormatters;

			CancellationToken = cancellationToken;
		}

		internal HttpResource HttpResource { get; }

		internal HttpResponseMessage HttpResponse { get; }

		internal IEnumerable<MediaTypeFormatter>? MediaTypeFormatters { get; }

		internal CancellationToken CancellationToken { get; }
	}
}
