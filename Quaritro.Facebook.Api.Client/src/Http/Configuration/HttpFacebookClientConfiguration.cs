/*
 * Builds the HttpClient and JSON formatter that one Facebook client shares across its resources.
 * The handler decompresses GZip and Deflate responses only when automaticDecompression is true.
 * The base address gets exactly one trailing slash, so ".../v1" and ".../v1//" both become
 * ".../v1/".
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;

namespace Quaritro.Facebook.Api.Client.Http.Configuration {
    public class HttpFacebookClientConfiguration {
        public HttpClient HttpClient { get; }

        /// <summary>
        /// Settable after construction; nothing in this class reads it.
        /// </summary>
        public string AccessToken { get; set; }

        internal IEnumerable<MediaTypeFormatter> MediaTypeFormatters { get; }

        public HttpFacebookClientConfiguration(string baseAddress, bool automaticDecompression) {
            var handler = new HttpClientHandler {
                AutomaticDecompression = automaticDecompression ? DecompressionMethods.GZip | DecompressionMethods.Deflate : DecompressionMethods.None
            };

            // The resource paths are relative, so the base address must end with a slash to keep its last segment.
            HttpClient = new HttpClient(handler) { BaseAddress = new Uri(baseAddress.TrimEnd('/') + "/") };

            // The only formatter; response bodies are read with it when a call passes no
            // formatters of its own.
            MediaTypeFormatters = new MediaTypeFormatter[] { new JsonMediaTypeFormatter() };
        }
    }
}
