/*
 * Provides country data through the repository. The view-model reads pass an anonymous object
 * holding the current language from the language provider, so their projections get that language;
 * the overloads that return entities leave it out. The typed list is sorted by Name in memory once
 * it has loaded. The bulk upsert writes through the repository and then commits the shared unit of
 * work.
 */
using AutoMapper;
using DynamicData.Kernel;
using Postcard.Mobile.Api.Client;
using Postcard.Mobile.Client.Core.Services.Interfaces;
using Postcard.Mobile.Client.Core.ViewModels.Country;
using Postcard.Mobile.Client.Core.ViewModels.PostAddress;
using Postcard.Mobile.Data.Entities;
using Postcard.Mobile.Data.Repositories.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using AsyncAwaitBestPractices;
using Quaritro.Persistence.UnitOfWorks;
using Quaritro.Persistence.Services;
using CountryEntity = Postcard.Mobile.Data.Entities.Country;

namespace Postcard.Mobile.Client.Core.Services;

public class CountryService
    : EntityService<
        int,
        CountryEntity,
        ICountryRepository>,
      ICountryService
{
    public CountryService(
        IUnitOfWork unitOfWork,
        ICountryRepository repository,
        IMapper mapper,
        ILangProviderService langService) : base(unitOfWork, repository, mapper)
    {
        // Fails at construction on a null language provider, because every localized query calls
        // it.
        LangService = langService ?? throw new ArgumentNullException(nameof(langService));
    }

    private ILangProviderService LangService { get; }

    /// <summary>
    /// Overrides the base lookup so that a single projected item also receives the current
    /// language.
    /// </summary>
    public override Task<T> FirstOrDefaultAsync<T>(int id, CancellationToken cancellationToken = default)
        => Repository.FirstOrDefaultAsync<T>(id, new { lang = LangService.Language() }, cancellationToken);

    public Task<T> FirstOrDefaultByCountryCodeAsync<T>(string countryCode, CancellationToken cancellationToken)
        => Repository.FirstOrDefaultByCountryCodeAsync<T>(countryCode, new { lang = LangService.Language() }, cancellationToken);

    public Task<CountryEntity> FirstOrDefaultByCountryCodeAsync(string countryCode, CancellationToken cancellationToken)
        => Repository.FirstOrDefaultByCountryCodeAsync(countryCode, cancellationToken);

    /// <summary>
    /// The sort by Name runs on the loaded results after the repository returns, so the order
    /// follows the names the language parameter produced; AsList gives the List the signature
    /// requires.
    /// </summary>
    public async Task<List<T>> ToListAsync<T>(bool filteredDeleted = true, CancellationToken cancellationToken = default)
        where T : CountryItemViewModel =>
        (await Repository.ToListAsync<T>(filteredDeleted, new { lang = LangService.Language() }, cancellationToken))
        .OrderBy(c => c.Name)
        .AsList();

    /// <summary>
    /// Despite the method name, this matches on the country name through FindWithNameAsync and
    /// passes no language.
    /// </summary>
    public Task<CountryEntity> SingleOrDefaultAsync(string name, CancellationToken cancellationToken = default)
        => Repository.FindWithNameAsync(name, cancellationToken);

    public Task<List<CountryEntity>> ToListAsync(bool filteredDeleted = true,
        CancellationToken cancellationToken = default) => Repository.ToListAsync(filteredDeleted, cancellationToken);


    /// <summary>
    /// The commit comes only after the upsert finishes; if the upsert throws, the commit is never
    /// reached.
    /// </summary>
    public async Task AddOrUpdateAllAsync(List<CountryEntity> countries, CancellationToken cancellationToken)
    {
        await Repository.InsertOrUpdateAllAsync(countries, cancellationToken);
        await UnitOfWork.CommitAsync(cancellationToken);
    }

    /// <summary>
    /// Returns the raw entity straight from the repository, with no language parameter.
    /// </summary>
    public override Task<CountryEntity> SingleOrDefaultAsync(int id,
        CancellationToken cancellationToken)
    {
        return Repository.SingleOrDefaultAsync(id, cancellationToken);
    }
}
