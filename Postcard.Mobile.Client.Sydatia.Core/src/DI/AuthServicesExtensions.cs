/*
 * Registers the authentication services in the container: the client authentication and login
 * services as scoped, a transient factory that builds the OIDC client options from app settings
 * and the app's package name, and the OIDC client adapter as scoped.
 */
using IdentityModel.OidcClient;
using Microsoft.Extensions.DependencyInjection;
using Postcard.Mobile.Client.Sydatia.Core.Authentication.Services;
using Postcard.Mobile.Client.Sydatia.Core.Authentication.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Handler;
using Postcard.Mobile.Client.Sydatia.Core.Handler.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Services;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using IBrowser = IdentityModel.OidcClient.Browser.IBrowser;

namespace Postcard.Mobile.Client.Sydatia.Core.DI;

static internal class AuthServicesExtensions
{
    internal static IServiceCollection ConfigureAuth(this IServiceCollection services)
    {
        services.AddScoped<IClientAuthenticationService, ClientAuthenticationService>();
        services.AddScoped<ILoginService, LoginService>();
        // LoginService is registered separately under both interfaces, so within one scope each
        // interface resolves to its own LoginService instance.
        services.AddScoped<ISydatiaLoginService, LoginService>();

        // Transient: every resolution reads the settings again and creates a new options object
        // and a new WebAuthenticationBrowser.
        services.AddTransient(_ =>
        {
            // The package name is used as the URI scheme, so the login callback becomes "<package
            // name>://oauth/callback/login".
            var redirectUri = Microsoft.Maui.ApplicationModel.AppInfo.PackageName;
            var options = new OidcClientOptions
            {
                Authority = UserSecretsManager.Settings["SSOAuthorityProd"],
                ClientId = "YOUR_SSO_CLIENT_ID",
                ClientSecret = UserSecretsManager.Settings["SSOClientSecretProd"],
                Scope = "email_verified openid profile email",
                RedirectUri = $"{redirectUri}://oauth/callback/login",
                PostLogoutRedirectUri = $"{redirectUri}://oauth/callback/logout",
                Browser = new WebAuthenticationBrowser()
            };

            return options;
        });
        
        services.AddScoped<IOidcClient, OidcClientAdapter>();
        return services;
    }
}
