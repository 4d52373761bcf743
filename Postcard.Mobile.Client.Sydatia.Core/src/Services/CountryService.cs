/*
 * Gives country lookups and writes for the local database. Each call is delegated to
 * ICountryRepository. The projected and by-id reads pass the language from ILangProviderService,
 * so their results follow the current app language. The entity overloads that take no language
 * return Country rows directly. AddOrUpdateAllAsync is the only member here that commits the unit
 * of work.
 */
using AutoMapper;
using Quaritro.Persistence.Services;
using Quaritro.Persistence.UnitOfWorks;
using DynamicData.Kernel;
using Microsoft.EntityFrameworkCore;
using Postcard.Mobile.Api.Client;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Country;
using Postcard.Mobile.Data;
using Postcard.Mobile.Data.Entities;
using Postcard.Mobile.Data.Repositories.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Postcard.Mobile.Client.Sydatia.Core.Services;

public class CountryService
        : EntityService<int, Country, ICountryRepository>
            , ICountryService
{
    public CountryService(IUnitOfWork unitOfWork
        , ICountryRepository repository
        , IMapper mapper
        , ILangProviderService langService) : base(unitOfWork, repository, mapper)
    {
        LangService = langService ?? throw new ArgumentNullException(nameof(langService));
    }
    private ILangProviderService LangService { get; }

    /// <summary>
    /// Overrides the base lookup so that the current language is passed to the repository along
    /// with the id.
    /// </summary>
    public override Task<T> FirstOrDefaultAsync<T>(int id, CancellationToken cancellationToken = default)
        => Repository.FirstOrDefaultAsync<T>(id, LangService.Language(), cancellationToken);

    /// <summary>
    /// This generic overload projects to T using the current language. The non-generic overload
    /// below returns the Country entity, and its repository call receives no language.
    /// </summary>
    public Task<T?> FirstOrDefaultByCountryCodeAsync<T>(string countryCode, CancellationToken cancellationToken)
        => Repository.FirstOrDefaultByCountryCodeAsync<T>(countryCode, LangService.Language(), cancellationToken);

    public Task<Country?> FirstOrDefaultByCountryCodeAsync(string countryCode, CancellationToken cancellationToken)
        => Repository.FirstOrDefaultByCountryCodeAsync(countryCode, cancellationToken);

    /// <summary>
    /// Sorting by Name happens in memory after the repository returns, so the order follows the
    /// names as projected for the current language. filteredDeleted defaults to true.
    /// </summary>
    public async Task<List<T>> ToListAsync<T>(bool filteredDeleted = true, CancellationToken cancellationToken = default)
        where T : CountryItemViewModel
        => (await Repository.ToListAsync<T>(filteredDeleted, LangService.Language(), cancellationToken))
            .OrderBy(c => c.Name)
#pragma warning disable RCS1146 // Use conditional access.
            .AsList()
#pragma warning restore RCS1146 // Use conditional access.
        ;

    public Task<Country?> SingleOrDefaultAsync(string name, CancellationToken cancellationToken = default)
        => Repository.FindWithNameAsync(name, cancellationToken);

    public Task<List<Country>> ToListAsync(bool filteredDeleted = true, CancellationToken cancellationToken = default)
        => Repository.ToListAsync(filteredDeleted, cancellationToken);

    /// <summary>
    /// The repository's insert-or-update is followed by a unit-of-work commit in the same call, so
    /// callers need no separate save step.
    /// </summary>
    public async Task AddOrUpdateAllAsync(List<Country> countries, CancellationToken cancellationToken)
    {
        await Repository.InsertOrUpdateAllAsync(countries, cancellationToken);
        await UnitOfWork.CommitAsync(cancellationToken);
    }

    public override Task<Country> SingleOrDefaultAsync(int id, CancellationToken cancellationToken)
        => Repository.SingleOrDefaultAsync(id, cancellationToken);
}
