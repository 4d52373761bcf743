/*
 * Registers four validators by concrete class with scoped lifetime, so consumers within one DI
 * scope share an instance, and returns the collection for chaining.
 */
using Microsoft.Extensions.DependencyInjection;
using Postcard.Mobile.Client.Sydatia.Core.Validators;

namespace Postcard.Mobile.Client.Sydatia.Core.DI;

internal static class ValidatorsServicesExtensions
{
    internal static IServiceCollection ConfigureValidators(this IServiceCollection services)
    {
        services.AddScoped<LoginValidator>();
        services.AddScoped<CreditsTransferValidator>();
        services.AddScoped<CardValidator>();
        services.AddScoped<RegisterValidator>();
        return services;
    }
}
