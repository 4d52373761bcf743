/*
 * Registers AutoMapper in the dependency injection container so mapping profiles are available
 * wherever a mapper is injected, and returns the same collection so registration calls can be
 * chained.
 */
using AutoMapper;
using Microsoft.Extensions.DependencyInjection;
using Postcard.Mobile.Client.Core.AutoMapper;
using Postcard.Mobile.Client.Core.AutoMapper.Resources;

namespace Postcard.Mobile.Client.Core.DI;

internal static class AutoMapperServicesExtensions
{
    internal static IServiceCollection ConfigureAutoMapper(this IServiceCollection services)
    {
        // AutoMapper treats these types as assembly markers: it scans each type's assembly and
        // registers every profile found there, not only the profiles listed.
        services.AddAutoMapper(new[]
        {
            typeof(RecipientProfile),
            typeof(CountryProfile),
            typeof(CityProfile),
            typeof(CardProfile),
            typeof(CardAddressProfile),
            typeof(MediaProfile),
            typeof(ReturnAddressProfile),
            typeof(UserInfosProfile),
            typeof(FacebookProfile),
            typeof(RemoteAppConfigProfile),
            typeof(LocalizedPropertyProfile),
            typeof(ResourceProfile),
            typeof(OverlaysProfile),
            typeof(StickersProfile)
        });

        return services;
    }
}
