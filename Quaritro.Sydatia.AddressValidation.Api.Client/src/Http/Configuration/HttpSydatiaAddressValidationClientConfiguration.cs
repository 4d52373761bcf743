/*
 * Builds the HttpClient and JSON formatter for the address validation client. GZip and Deflate
 * decompression is on only when requested. The base address is given exactly one trailing slash,
 * so ".../api" and ".../api//" both become ".../api/".
 */
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;

namespace Quaritro.Sydatia.AddressValidation.Api.Client.Http.Configuration
{
    public class HttpSydatiaAddressValidationClientConfiguration
    {
        public HttpClient HttpClient { get; }

        internal MediaTypeFormatter DefaultMediaTypeFormatter { get; }

        internal IEnumerable<MediaTypeFormatter> MediaTypeFormatters { get; }

        public HttpSydatiaAddressValidationClientConfiguration(string baseAddress, bool automaticDecompression)
        {
            var handler = new HttpClientHandler
            {
                AutomaticDecompression = automaticDecompression ? DecompressionMethods.GZip | DecompressionMethods.Deflate : DecompressionMethods.None
            };

            // The resource path is relative, so the base address must end with a slash to keep its last segment.
            HttpClient = new HttpClient(handler) { BaseAddress = new Uri(baseAddress.TrimEnd('/') + "/") };

            // This one JSON formatter instance is exposed on its own here.
            DefaultMediaTypeFormatter = new JsonMediaTypeFormatter();

            // The same instance is the only entry of this list, so changing its settings affects
            // both properties.
            MediaTypeFormatters = new MediaTypeFormatter[] { DefaultMediaTypeFormatter };
        }
    }
}
