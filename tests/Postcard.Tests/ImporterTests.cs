/*
 * Tests the importer service against a real SQLite file: AutoMapper is built from the assembly of
 * CountryProfile, the schema is created, and the country and city services share one context and
 * unit of work. Countries are imported once and cities twice, then read back by code, postal code
 * and name. The constructor gives each test a fresh app data directory and initializes the
 * cross-platform container with a French language provider; Dispose clears the SQLite pools before
 * deleting the database file and that directory.
 */
using AutoMapper;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Maui.Storage;
using Postcard.Mobile.Api.Client;
using Postcard.Mobile.Client.Sydatia.Core.AutoMapper;
using Postcard.Mobile.Client.Sydatia.Core.Services;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Settings;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Country;
using Postcard.Mobile.Data;
using Postcard.Mobile.Data.Repositories;
using Quaritro.Persistence.UnitOfWorks;
using Quaritro.Xamarin.CrossPlatform;
using Xunit;

namespace Postcard.Tests;

/// <summary>
/// Tests in one xUnit collection do not run in parallel, which matters here because the app data
/// directory and the platform initialization are static.
/// </summary>
[Collection("core")]
public class ImporterTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new instance per test, so each test gets its own database file.
    /// </summary>
    private readonly string _db = Path.Combine(Path.GetTempPath(), $"importer-{Guid.NewGuid():N}.db");

    public ImporterTests()
    {
        FileSystem.AppDataDirectory = Directory.CreateTempSubdirectory().FullName;
        new Platform().Init();
    }

    public void Dispose()
    {
        // Closes pooled connections first so none still holds the database file when it is
        // deleted.
        SqliteConnection.ClearAllPools();
        File.Delete(_db);
        Directory.Delete(FileSystem.AppDataDirectory, true);
    }

    /// <summary>The language the country profile names countries in.</summary>
    private class Platform : CrossPlatform
    {
        /// <summary>
        /// The container's language provider is French, matching the one passed to the country
        /// service.
        /// </summary>
        protected override void ConfigureService(IServiceCollection services) => services.AddTransient<ILangProviderService>(_ => new LangProviderService("fr"));
    }

    [Fact]
    public async Task Importer_LoadsTheEmbeddedCountriesAndBelgianCities_Once()
    {
        var mapper = new ServiceCollection().AddAutoMapper(typeof(CountryProfile)).BuildServiceProvider().GetRequiredService<IMapper>();
        await using var context = new DataContext(new DbContextOptionsBuilder<DataContext>().UseSqlite($"Data Source={_db}").Options);
        // EnsureCreated builds the schema straight from the model, without migrations.
        context.Database.EnsureCreated();
        var unitOfWork = new UnitOfWork(context, NullLogger<UnitOfWork>.Instance);
        ICountryService countries = new CountryService(unitOfWork, new CountryRepository(context, mapper.ConfigurationProvider), mapper, new LangProviderService("fr"));
        ICityService cities = new CityService(unitOfWork, new CityRepository(context, mapper.ConfigurationProvider), mapper);
        var importer = new ImporterService(countries, cities, new ClientAppSettings());

        await importer.ImportCountriesAsync();
        await importer.ImportCitiesAsync();
        // The second city import is repeated on purpose: the count of 37 below checks that it
        // added no duplicates.
        await importer.ImportCitiesAsync();

        var luxembourg = await countries.FirstOrDefaultByCountryCodeAsync("LU");
        // The view model name comes out in French because of the language provider.
        Assert.Equal("Belgique", (await countries.FirstOrDefaultByCountryCodeAsync<CountryItemViewModel>("BE")).Name);
        Assert.Equal(("Luxembourg", "Luxembourg", "Luxemburg"), (luxembourg.NameFR, luxembourg.NameEN, luxembourg.NameNL));
        Assert.Equal(37, (await cities.ToListWithCountryCodeAsync("BE")).Count);
        // The postal code search returns its three cities in this order.
        Assert.Equal(new[] { "GLAIN", "LIÈGE", "ROCOURT" }, (await cities.ToListBySearchWithCountryCodeAsync("4000")).Select(c => c.Name));
        Assert.Equal("1000", cities.FindWithPostalCodeAndCityName("1000", "Bruxelles").PostalCode);
    }
}
