/*
 * Carries an HTTP reply with the formatters and cancellation token needed to read its body later;
 * the members are internal, so outside this assembly the body is read through
 * HttpResourceResponseHelpers.
 */
using System.Net.Http;
using System.Net.Http.Formatting;

namespace Quaritro.Sydatia.AddressValidation.Api.Client.Http.Resources.Response
{
    public class HttpResourceResponse
    {
        public HttpResourceResponse(HttpResponseMessage httpResponse, IEnumerable<MediaTypeFormatter> mediaTypeFormatters, CancellationToken cancellationToken)
        {
            HttpResponse = httpResponse;

            MediaTypeFormatters = mediaTypeFormatters;

            CancellationToken = cancellationToken;
        }

        internal HttpResponseMessage HttpResponse { get; }

        internal IEnumerable<MediaTypeFormatter> MediaTypeFormatters { get; }

        internal CancellationToken CancellationToken { get; }
    }
}
