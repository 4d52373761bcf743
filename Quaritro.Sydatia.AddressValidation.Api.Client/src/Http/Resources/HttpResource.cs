/*
 * Base of the HTTP resources: each holds its owning client and a relative URI, and reaches the
 * HttpClient and media type formatters through the client's configuration on every call.
 * _PostAsync sends an item as the request body and wraps the reply with _Response, which pairs it
 * with the formatters later used to read the result.
 */
using Quaritro.Sydatia.AddressValidation.Api.Client.Http.Resources.Response;
using System.Net.Http;
using System.Net.Http.Formatting;

namespace Quaritro.Sydatia.AddressValidation.Api.Client.Http.Resources
{
    public abstract class HttpResource
    {
        protected HttpSydatiaAddressValidationClient Client { get; }

        protected HttpClient HttpClient
        {
            get { return Client.HttpClient; }
        }

        public string RelativeUri { get; }

        protected HttpResource(HttpSydatiaAddressValidationClient client, string relativeUri)
        {
            Client = client;

            RelativeUri = relativeUri;
        }

        protected MediaTypeFormatter DefaultMediaTypeFormatter()
        {
            return Client.Configuration.DefaultMediaTypeFormatter;
        }

        protected IEnumerable<MediaTypeFormatter> MediaTypeFormatters()
        {
            return Client.Configuration.MediaTypeFormatters;
        }

        /// <summary>
        /// A null formatter list falls back to the configured formatters, so callers pass null to
        /// keep the defaults.
        /// </summary>
        protected HttpResourceResponse _Response(HttpResponseMessage response, IEnumerable<MediaTypeFormatter> resultMediaTypeFormatters, CancellationToken cancellationToken)
        {
            return new HttpResourceResponse(
                response,
                resultMediaTypeFormatters ?? MediaTypeFormatters(),
                cancellationToken);
        }

        protected async Task<HttpResourceResponse> _PostAsync<TModel>(
            Func<string, string> urlFactory,
            TModel item,
            MediaTypeFormatter requestMediaTypeFormatter = null,
            IEnumerable<MediaTypeFormatter> resultsMediaTypeFormatters = null,
            CancellationToken cancellationToken = default)
        {
            // urlFactory receives RelativeUri and returns the address; for example x => x gives
            // "validateAddresses". The status code is not checked here; callers use the response
            // helpers for that.
            var response = await HttpClient.PostAsync(urlFactory(RelativeUri), item, requestMediaTypeFormatter ?? DefaultMediaTypeFormatter(), cancellationToken).ConfigureAwait(false);

            return _Response(response, resultsMediaTypeFormatters, cancellationToken);
        }
    }
}
