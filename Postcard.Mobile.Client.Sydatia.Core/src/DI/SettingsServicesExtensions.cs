/*
 * Registers the client app, user info and order settings as singletons, so every consumer shares
 * one instance of each for the app's lifetime, and returns the collection for chaining.
 */
using Postcard.Mobile.Client.Sydatia.Core.Settings;
using Postcard.Mobile.Client.Sydatia.Core.Settings.Interfaces;
using Microsoft.Extensions.DependencyInjection;

namespace Postcard.Mobile.Client.Sydatia.Core.DI
{
    internal static class SettingsServicesExtensions
    {
        internal static IServiceCollection ConfigureSettings(this IServiceCollection services)
        {
	        services.AddSingleton<IClientAppSettings, ClientAppSettings>();
	        services.AddSingleton<IUserInfosSettings, UserInfosSettings>();
	        services.AddSingleton<IOrderSettings, OrderSettings>();

            return services;
        }
    }
}
