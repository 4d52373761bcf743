/*
 * Registers the data repositories and the card data source as scoped and the unit of work as a
 * singleton, then returns the collection for chaining.
 */
using Postcard.Mobile.Client.Sydatia.Core.Delegate.Postcard;
using Postcard.Mobile.Data.Repositories;
using Postcard.Mobile.Data.Repositories.Interfaces;
using Quaritro.Persistence.UnitOfWorks;
using Microsoft.Extensions.DependencyInjection;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Postcard;

namespace Postcard.Mobile.Client.Sydatia.Core.DI
{
    internal static class RepositoryServicesExtensions
    {
        internal static IServiceCollection ConfigureRepositories(this IServiceCollection services)
        {
            services.AddScoped<IContactRepository, ContactRepository>();
            services.AddScoped<IRecipientRepository, RecipientRepository>();
            services.AddScoped<ICardRepository, CardRepository>();
            services.AddScoped<ICityRepository, CityRepository>();
            services.AddScoped<ICountryRepository, CountryRepository>();
            services.AddScoped<IPhotoRepository, PhotoRepository>();
            services.AddScoped<IVideoRepository, VideoRepository>();
            services.AddScoped<IReturnAddressRepository, ReturnAddressRepository>();

            // A singleton outlives every scope, so one UnitOfWork instance is shared across all
            // scopes while each scope gets its own repositories.
            services.AddSingleton<IUnitOfWork, UnitOfWork>();

            services.AddScoped<ICardDataSource, CardDataSource>();

            return services;
        }
    }
}
