/*
 * Exposes city lookups as CityItemViewModel projections and a cleanup that deletes cities with no
 * recipients. Each query is passed straight to the city repository. ClearAsync is the only method
 * that writes, and it commits through the unit of work inherited from EntityService.
 */
using System.Threading.Tasks;
using Postcard.Mobile.Data.Entities;
using Postcard.Mobile.Data.Repositories;
using AutoMapper;
using Microsoft.EntityFrameworkCore;
using Quaritro.Persistence.Services;
using Quaritro.Persistence.UnitOfWorks;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.City;

namespace Postcard.Mobile.Client.Sydatia.Core.Services
{
	public class CityService : EntityService<int, City, ICityRepository>, ICityService
	{
		public CityService(IUnitOfWork unitOfWork, ICityRepository repository, IMapper mapper) : base(unitOfWork, repository, mapper)
		{
		}

		public Task<List<CityItemViewModel>> ToListWithCountryCodeAsync(string countryCode, CancellationToken cancellationToken)
		{
			return Repository.ToListWithCountryCodeAsync<CityItemViewModel>(countryCode, cancellationToken);
		}

		public Task<List<CityItemViewModel>> ToListBySearchWithCountryCodeAsync(string searchText, string countryCode, CancellationToken cancellationToken)
		{
			return Repository.ToListBySearchWithCountryCodeAsync<CityItemViewModel>(searchText, countryCode, cancellationToken);
		}

        public CityItemViewModel FindWithPostalCodeAndCityName(string postalCode, string cityName)
        {
            return Repository.FindWithPostalCodeAndCityName<CityItemViewModel>(postalCode, cityName);
        }

		public async Task<CityItemViewModel?> FindAsync(int id, CancellationToken cancellationToken = default)
		{
			return await Repository.SingleOrDefaultAsync<CityItemViewModel?>(id, cancellationToken);
		}

		public async Task ClearAsync(CancellationToken cancellationToken = default)
		{
			// Recipients is loaded eagerly so that the count test below sees each city's
			// recipients. Every city is read into memory before filtering.
			var cities = await Repository.Include(c => c.Recipients).ToArrayAsync(cancellationToken);
			// Deferred selection of ids, enumerated by DeleteAllAsync: a city with 2 recipients is
			// kept, a city with 0 has its Id passed for deletion.
			var citiesWithoutRecipient = cities.Where(c => c.Recipients!.Count == 0).Select(c => c.Id);
			await Repository.DeleteAllAsync(citiesWithoutRecipient, cancellationToken);
			// The deletions are persisted only by this commit.
			await UnitOfWork.CommitAsync(cancellationToken);
		}
	}
}
