/*
 * Registers the credentials and cookie stores as scoped services, so every consumer within one DI
 * scope shares a single instance of each.
 */
using Microsoft.Extensions.DependencyInjection;
using Postcard.Mobile.Api.Client.Http.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Services.Stores;

namespace Postcard.Mobile.Client.Sydatia.Core.DI;

internal static class StoresServicesExtensions
{
    internal static IServiceCollection ConfigureStores(this IServiceCollection services)
    {
        services.AddScoped<ICredentialsStore, CredentialsStore>();
        services.AddScoped<ICookieStore, CookieStore>();
        return services;
    }
}
