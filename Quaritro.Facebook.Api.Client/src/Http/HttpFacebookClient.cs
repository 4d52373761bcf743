/*
 * Ties a configuration to the resource tree: the client exposes the configuration's HttpClient and
 * builds a Facebook resource with an empty relative path, so its URLs start at the base address.
 */
using System.Net.Http;

namespace Quaritro.Facebook.Api.Client.Http {
    using Configuration;
    using Resources;
    using Quaritro.Facebook.Api.Client.Resources.Interfaces;

    public class HttpFacebookClient {
        public HttpFacebookClientConfiguration Configuration { get; }

        public HttpClient HttpClient {
            get { return Configuration.HttpClient; }
        }

        public IFacebookHttpResource Facebook { get; }

        public HttpFacebookClient(HttpFacebookClientConfiguration configuration) {
            // Not checked for null; a null configuration fails only when HttpClient is first read.
            Configuration = configuration;

            Facebook = new FacebookHttpResource(this, string.Empty);
        }
    }
}
