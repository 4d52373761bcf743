/*
 * Registers AutoMapper with the listed profile types. AddAutoMapper scans the assembly of each
 * type passed to it for profiles, so a profile placed in one of those assemblies is loaded even if
 * it is not listed here.
 */
using Microsoft.Extensions.DependencyInjection;
using Postcard.Mobile.Client.Sydatia.Core.AutoMapper;
using Postcard.Mobile.Client.Sydatia.Core.AutoMapper.Resources;

namespace Postcard.Mobile.Client.Sydatia.Core.DI;

static internal class AutoMapperServicesExtensions
{
    /// <summary>
    /// Returns the same collection so that this call can be chained with the other registrations.
    /// </summary>
    internal static IServiceCollection ConfigureAutoMapper(this IServiceCollection services)
    {
        services.AddAutoMapper(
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
            typeof(StickersProfile),
            typeof(ContactProfile),
            typeof(AddressValidationProfile)
        );

        return services;
    }
}
