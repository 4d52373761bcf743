/*
 * Builds one Flurl HTTP client for the Ping service and hands that same instance to every caller
 * of GetInstance. The constructor only keeps the options. The client is built on the first
 * GetInstance call, so options.Value is read at that point and not before. At that point the
 * client gets its base URL, its JSON settings and its API key header.
 */
using Flurl;
using Flurl.Http;
using Flurl.Http.Configuration;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Quaritro.Ping.SydaTia.Helpers.Flurl
{
    internal class FlurlClientFactory : IFlurlClientFactory
    {
        /// <summary>
        /// Enums are sent as their names and properties as camelCase. Null properties are left out,
        /// and response fields with no matching property are skipped.
        /// </summary>
        private static readonly JsonSerializerSettings SerializerSettings = new JsonSerializerSettings
        {
            Converters = { new StringEnumConverter() },
            ContractResolver = new CamelCasePropertyNamesContractResolver(),
            NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore,
            MissingMemberHandling = MissingMemberHandling.Ignore,
        };

        private readonly Lazy<IFlurlClient> _clientLazy;

        public FlurlClientFactory(IOptions<PingOptions> options)
        {          
            if (options == null)
            {
                throw new ArgumentNullException(nameof(options));
            }

            // Lazy<T> in its default thread-safe mode runs CreateClient at most once, even when
            // several threads ask for the client at the same time.
            _clientLazy = new Lazy<IFlurlClient>(() => CreateClient(options.Value));
        }

        private IFlurlClient Client => _clientLazy.Value;

        public IFlurlClient GetInstance()
        {
            return Client;
        }

        private static IFlurlClient CreateClient(PingOptions options)
        {
            // Every request path is appended after /gcm/v2 on the configured BaseUrl.
            var url = new Url(options.BaseUrl).AppendPathSegments("gcm", "v2");
            var client = new FlurlClient(url).Configure(settings =>
            {
                settings.JsonSerializer = new NewtonsoftJsonSerializer(SerializerSettings);
            });
            // The key is set once on the shared client, so it goes out with every request made
            // through it.
            client.Headers.Add("x-api-key", options.PrivateKey);
            return client;
        }
    }
}
