/*
 * Registers the ping and app preference stores as singletons, so the whole app shares one instance
 * of each, and returns the collection for chaining.
 */
using Postcard.Mobile.Client.Sydatia.Core.Preference;
using Postcard.Mobile.Client.Sydatia.Core.Preference.Interfaces;
using Microsoft.Extensions.DependencyInjection;

namespace Postcard.Mobile.Client.Sydatia.Core.DI
{
    internal static class PreferenceServicesExtensions
    {
        internal static IServiceCollection ConfigurePreferences(this IServiceCollection services)
        {
            services.AddSingleton<IPingPreferences, PingPreferences>();
            services.AddSingleton<ISydatiaAppPreferences, SydatiaAppPreferences>();
            
            return services;
        }
    }
}
