/*
 * Entry point of the address validation client: it keeps the configuration, exposes that
 * configuration's HttpClient, and builds one validation resource bound to itself with the relative
 * path "validateAddresses".
 */
using Quaritro.Sydatia.AddressValidation.Api.Client.Http.Configuration;
using Quaritro.Sydatia.AddressValidation.Api.Client.Http.Resources;
using Quaritro.Sydatia.AddressValidation.Api.Client.Resources.Interfaces;
using System.Net.Http;

namespace Quaritro.Sydatia.AddressValidation.Api.Client.Http
{
    public class HttpSydatiaAddressValidationClient
    {
        public HttpSydatiaAddressValidationClientConfiguration Configuration { get; }

        public HttpClient HttpClient
        {
            get { return Configuration.HttpClient; }
        }

        public ISydatiaAddressValidationHttpResource SydatiaAddressValidation { get; }

        public HttpSydatiaAddressValidationClient(HttpSydatiaAddressValidationClientConfiguration configuration)
        {
            Configuration = configuration;

            // Passing this lets the resource reach the HttpClient and the formatters through the
            // client each time a request is made.
            SydatiaAddressValidation = new SydatiaAddressValidationHttpResource(this, "validateAddresses");
        }
    }
}
