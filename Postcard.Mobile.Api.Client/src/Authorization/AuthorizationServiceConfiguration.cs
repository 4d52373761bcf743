/*
 * Builds the base URL for authorization requests by joining the configured server URL and the
 * current language code as one extra path segment.
 */
using Postcard.Mobile.Tools.Server;
using System;

namespace Postcard.Mobile.Api.Client.Authorization
{
    public class AuthorizationServiceConfiguration : IAuthorizationServiceConfiguration
    {
        private ILangProviderService LangProvider { get; }
        private IServerConfiguration Configuration { get; }

        /// <summary>
        /// Recomputed on every read, so a language change applies at once; the language is
        /// lowercased, e.g. server URL S and language "FR" give S + "/fr".
        /// </summary>
        public string BaseUrl => Configuration.Server.ServerURL + "/" + LangProvider.Language().ToLower();

        public AuthorizationServiceConfiguration(ILangProviderService langProvider,
          IServerConfiguration configuration)
        {
            LangProvider = langProvider;
            Configuration = configuration;
        }
    }
}
