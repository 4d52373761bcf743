/*
 * Registers the Ping client and its options in a dependency-injection container. The caller's
 * configure action runs when options are first built, and the registered post-configure step runs
 * after it to fill in the base address and validate. A bad setting therefore shows up when the
 * options are first resolved, not when this method is called.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Quaritro.Ping.SydaTia;
using Quaritro.Ping.SydaTia.Helpers.Flurl;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Options;

namespace Microsoft.Extensions.DependencyInjection;

/// <summary>
/// Extension methods for setting up Sydatia Services in an <see cref="IServiceCollection" />.
/// </summary>
[ExcludeFromCodeCoverage]
public static class PingClientServiceCollectionExtensions
{
    /// <summary>
    /// Adds the Ping client to the service collection.
    /// </summary>
    /// <param name="services">The service collection.</param>
    /// <param name="configureOptions">Action to configure Ping options, optional.</param>
    /// <returns>The service collection with the Ping client added.</returns>
    /// <exception cref="ArgumentNullException">Thrown when the service collection is null.</exception>
    public static IServiceCollection AddPingClient(this IServiceCollection services, Action<PingOptions>? configureOptions = null)
    {
        ArgumentNullException.ThrowIfNull(services);

        // `AddOptions` is important as it registers the required `IOptionsFactory<T>` implementation for `PingOptions`
        services.AddOptions();

        // The PingOptionsPostConfigureOptions post-configure options, and will add additional validation to the validation chain
        services.AddSingleton<IPostConfigureOptions<PingOptions>, PingOptions.PostConfigureOptions>();

        // Apply the given configure options function
        if (configureOptions != null)
        {
            // ConfigureAll applies the action to every named PingOptions instance, not only the
            // default one.
            services.ConfigureAll(configureOptions);
        }

        // TryAdd keeps any factory or client that is already registered, so a caller can register
        // its own first. Repeated calls do not add duplicates of these two.
        services.TryAddSingleton<IFlurlClientFactory, FlurlClientFactory>();
        services.TryAddSingleton<IPingClient, PingClient>();

        return services;
    }
}
