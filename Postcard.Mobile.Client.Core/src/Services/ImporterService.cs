/*
 * Imports the bundled city and country JSON resources into the local store once, using flags in
 * the client app settings so that later calls return immediately. Cities are parsed from
 * "code|name" entries, grouped by postal code and linked to the country looked up through the
 * country service. Countries are built by aligning an ISO code list with French, English and Dutch
 * name lists by index. Each flag is set only after the data has been written, so an import that
 * fails part-way leaves its flag false and runs again on the next call.
 */
using Postcard.Mobile.Client.Core.Models;
using Postcard.Mobile.Client.Core.Services.Interfaces;
using Postcard.Mobile.Client.Core.Settings.Interfaces;
using Postcard.Mobile.Data.Entities;
using Newtonsoft.Json;
using static Postcard.Mobile.Client.Core.CrossPlateformResources.Extension;
using CResources = Postcard.Mobile.Client.Core.CrossPlateformResources.CrossPlateformResourcesHelper;

namespace Postcard.Mobile.Client.Core.Services;

public class ImporterService : IImporterService
{
    private ICountryService CountryService { get; }

    private ICityService CityService { get; }

    private IClientAppSettings ClientAppSettings { get; }

    private readonly CResources ResourceHelper = new CResources();

    public ImporterService(ICountryService countryService,
                           ICityService cityService,
                           IClientAppSettings clientAppSettings)
    {
        this.CountryService = countryService;
        this.CityService = cityService;
        ClientAppSettings = clientAppSettings;
    }


    /// <summary>
    /// Importes the cities
    /// </summary>
    /// <param name="countryCode">Default is for Belguim</param>
    public async Task ImportCitiesAsync(string countryCode = "BE")
    {
        if (ClientAppSettings.HasCitiesImported)
            return;

        // The resource content is always treated as Belgian postal codes, whatever countryCode is
        // passed in.
        string belgiumCities = ResourceHelper.ReadAsString(name: $"BelgiumPostalCode", json);
        CityBindingModel belgiumPostalCodeAndCities = JsonConvert.DeserializeObject<CityBindingModel>(belgiumCities);
        Dictionary<string, HashSet<string>> cityCodes = new Dictionary<string, HashSet<string>>();

        // Each entry is split on '|' and must hold at least a code and a name, as in
        // "1000|Bruxelles".
        foreach (var data in belgiumPostalCodeAndCities.Cities)
        {
            string[] temp = data.Split('|');
            string code = temp[0];
            string cityName = temp[1];

            HashSet<string> citiesMCP;

            // Names are uppercased into a set per postal code, so "1000|Bruxelles" and
            // "1000|BRUXELLES" become a single city.
            if (cityCodes.ContainsKey(code))
                citiesMCP = cityCodes[code];
            else
                cityCodes[code] = citiesMCP = new HashSet<string>();

            citiesMCP.Add(cityName.ToUpper());
        }

        List<City> cities = new List<City>();

        foreach (var item in cityCodes)
        {
            var cp = item.Key;
            var citiesList = item.Value;

            foreach (string city in citiesList)
            {
                // Every city gets the same country for countryCode, or null if none is found; the
                // country must be imported first for the link to be set.
                Country country = await CountryService.FirstOrDefaultByCountryCodeAsync(countryCode);

                cities.Add(new City()
                {
                    PostalCode = cp,
                    Name = city,
                    Country = country
                });
            }
        }

        await CityService.InsertAllAsync(cities);

        // The flag is set after the insert has been awaited, so a failed insert leaves the import
        // to be retried.
        ClientAppSettings.HasCitiesImported = true;
    }

    /// <summary>
    /// Importes the countries.
    /// </summary>
    public async Task ImportCountriesAsync()
    {
        if (ClientAppSettings.HasCountriesImported)
            return;

        string isoCodes = ResourceHelper.ReadAsString(name: $"CountryCodes", json);
        string frCountry = ResourceHelper.ReadAsString(name: $"CountryFr", json);
        string enCountries = ResourceHelper.ReadAsString(name: $"CountryEn", json);
        string nlCountories = ResourceHelper.ReadAsString(name: $"CountryNl", json);

        CountryIsoCodeBindingModel isoCountriesCode = JsonConvert.DeserializeObject<CountryIsoCodeBindingModel>(isoCodes);
        CountryImportBindingModel frCountries = JsonConvert.DeserializeObject<CountryImportBindingModel>(frCountry);
        CountryImportBindingModel enCountriesModel = JsonConvert.DeserializeObject<CountryImportBindingModel>(enCountries);
        CountryImportBindingModel nlCountriesModel = JsonConvert.DeserializeObject<CountryImportBindingModel>(nlCountories);

        List<Country> countriesToInsert = new List<Country>();

        // Position i in every list describes one country, so each name list must be at least as
        // long as the ISO code list and in the same order.
        for (int i = 0; i < isoCountriesCode.IsoCodes.Count; i++)
        {
            Country result = new Country()
            {
                CountryCode = isoCountriesCode.IsoCodes[i],
                NameFR = frCountries.Countries[i],
                NameEN = enCountriesModel.Countries[i],
                NameNL = nlCountriesModel.Countries[i]
            };

            countriesToInsert.Add(result);
        }

        // AddOrUpdate rather than insert lets a rerun after a partial failure update existing
        // countries instead of duplicating them.
        _ = await CountryService.AddOrUpdateAllAsync(countriesToInsert);

        ClientAppSettings.HasCountriesImported = true;
    }
}
