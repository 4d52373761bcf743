/*
 * Thin service that exposes the city repository's queries projected to CityItemViewModel, for
 * listing by country code, searching and looking up a single city. ClearAsync prunes cities that
 * no recipient refers to and commits the deletion.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using Microsoft.EntityFrameworkCore;
using Quaritro.Persistence.Services;
using Quaritro.Persistence.UnitOfWorks;
using Postcard.Mobile.Client.Core.Services.Interfaces;
using Postcard.Mobile.Client.Core.ViewModels.City;
using Postcard.Mobile.Data.Entities;
using Postcard.Mobile.Data.Repositories;

namespace Postcard.Mobile.Client.Core.Services;

public class CityService : EntityService<int, City, ICityRepository>, ICityService
{
    public CityService(IUnitOfWork unitOfWork, ICityRepository repository, IMapper mapper) : base(unitOfWork, repository,
        mapper)
    {
    }

    /// <summary>
    /// The filtering and the projection are carried out by the repository.
    /// </summary>
    public Task<List<CityItemViewModel>> ToListWithCountryCodeAsync(string countryCode,
        CancellationToken cancellationToken) =>
        Repository.ToListWithCountryCodeAsync<CityItemViewModel>(countryCode, cancellationToken);


    public Task<List<CityItemViewModel>> ToListBySearchWithCountryCodeAsync(string searchText, string countryCode,
        CancellationToken cancellationToken) =>
        Repository.ToListBySearchWithCountryCodeAsync<CityItemViewModel>(searchText, countryCode, cancellationToken);

    public CityItemViewModel FindWithPostalCodeAndCityName(string postalCode, string cityName) =>
        Repository.FindWithPostalCodeAndCityName<CityItemViewModel>(postalCode, cityName);

    public Task<CityItemViewModel> FindAsync(int id,
        CancellationToken cancellationToken = default(CancellationToken)) =>
        Repository.SingleOrDefaultAsync<CityItemViewModel>(id, cancellationToken);

    /// <summary>
    /// All cities are loaded into memory together with their recipients, and only those with zero
    /// recipients are kept for deletion. The id sequence is lazy and is enumerated by
    /// DeleteAllAsync. The commit is what persists the deletion.
    /// </summary>
    public async Task ClearAsync(CancellationToken cancellationToken = default)
    {
        var citiesToDelete = (await Repository.Include(c => c.Recipients).ToArrayAsync(cancellationToken))
            .Where(c => c.Recipients!.Count == 0)
            .Select(c => c.Id);

        await Repository.DeleteAllAsync(citiesToDelete, cancellationToken);
        await UnitOfWork.CommitAsync(cancellationToken);
    }
}
