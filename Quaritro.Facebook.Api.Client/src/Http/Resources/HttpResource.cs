/*
 * Base for resources that send GET requests through the client's shared HttpClient. A resource
 * keeps its client and a relative path. _GetAsync asks the caller's factory to turn that path into
 * the request URL, awaits the response, and wraps it with the formatters and token needed to read
 * the body later. When a call passes no formatters, those of the configuration are used.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Threading;
using System.Threading.Tasks;

namespace Quaritro.Facebook.Api.Client.Http.Resources {
    using Response;

    public abstract class HttpResource {
        protected HttpFacebookClient Client { get; }

        /// <summary>
        /// Read through the client on each access, so every resource of one client uses the same
        /// HttpClient.
        /// </summary>
        protected HttpClient HttpClient {
            get { return Client.HttpClient; }
        }

        public string RelativeUri { get; }

        protected HttpResource(HttpFacebookClient client, string relativeUri) {
            Client = client;

            RelativeUri = relativeUri;
        }

        protected IEnumerable<MediaTypeFormatter> MediaTypeFormatters() {
            return Client.Configuration.MediaTypeFormatters;
        }

        /// <summary>
        /// A null formatter list falls back to the configuration's JSON formatter.
        /// </summary>
        protected HttpResourceResponse _Response(HttpResponseMessage response, IEnumerable<MediaTypeFormatter> resultMediaTypeFormatters, CancellationToken cancellationToken) {
            return new HttpResourceResponse(
                response,
                resultMediaTypeFormatters ?? MediaTypeFormatters(),
                cancellationToken);
        }

        protected async Task<HttpResourceResponse> _GetAsync(
            Func<string, string> urlFactory,
            IEnumerable<MediaTypeFormatter> resultMediaTypeFormatters = null,
            CancellationToken cancellationToken = default) {
            // A non-success status does not throw here; it is checked only when the body is read
            // through the helpers. ConfigureAwait(false) keeps the continuation off the caller's
            // context.
            var response = await HttpClient.GetAsync(urlFactory(RelativeUri), cancellationToken).ConfigureAwait(false);

            return _Response(response, resultMediaTypeFormatters, cancellationToken);
        }
    }
}
