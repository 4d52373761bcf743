/*
 * Seeds the local database once with countries and with cities keyed by postal code, all read from
 * bundled JSON resources. Each import checks its own flag in the client app settings, builds
 * entities from the deserialized resource, passes them to the country or city service in one bulk
 * call, and sets the flag only afterwards. If the insert throws, the flag stays unset and the next
 * call retries. Each city's Country comes from a lookup through the country service, so it depends
 * on countries already being stored.
 */
using Postcard.Mobile.Client.Sydatia.Core.Models;
using Postcard.Mobile.Client.Sydatia.Core.Resources;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Settings.Interfaces;
using Postcard.Mobile.Data.Entities;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Postcard.Mobile.Client.Sydatia.Core.Services
{
    public class ImporterService : IImporterService
    {
        #region Properties

        private ICountryService CountryService { get; }
        private ICityService CityService { get; }
        private IClientAppSettings ClientAppSettings { get; }
        private readonly CrossPlateformResourcesHelper ResourceHelper = new();

        #endregion Properties

        #region Constructor

        public ImporterService(
            ICountryService countryService,
            ICityService cityService,
            IClientAppSettings clientAppSettings)
        {
            CountryService = countryService;
            CityService = cityService;
            this.ClientAppSettings = clientAppSettings;
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Import all cities in the database
        /// </summary>
        /// <returns>The <see cref="Task"/>.</returns>
        public async Task ImportCitiesAsync(string countryCode = "BE")
        {
            // Once this flag is set the import is skipped entirely, whatever countryCode is
            // passed.
            if (ClientAppSettings.HasCitiesImported)
            {
                return;
            }

            // The resource read here is fixed; countryCode only selects which stored country the
            // cities are attached to.
            var data = ResourceHelper.ReadAsString("BelgiumPostalCode", Extension.json);

            var cityBinding = JsonConvert.DeserializeObject<CityBindingModel>(data);

            var citiesGroupedByPostalCode =
                new Dictionary<string, HashSet<string>>();

            foreach (var city in cityBinding.Cities)
            {
                // Each entry has the form "postalCode|name". An entry without a '|' leaves split
                // with one element, so split[1] throws IndexOutOfRangeException and the import
                // stops before anything is stored.
                var split = city.Split('|');

                var postalCode = split[0];
                var cityName = split[1];

                HashSet<string> cityFound = null;

                if (citiesGroupedByPostalCode.ContainsKey(postalCode))
                {
                    cityFound = citiesGroupedByPostalCode[postalCode];
                }
                else
                {
                    // The chained assignment stores the new set in the dictionary and keeps the
                    // same reference in cityFound for the Add below.
                    citiesGroupedByPostalCode[postalCode] = cityFound = new HashSet<string>();
                }

                // Names are upper-cased before being added, so case variants under one postal code
                // collapse: "1000|Bruxelles" and "1000|BRUXELLES" yield one city.
                cityFound.Add(cityName.ToUpper());
            }

            var cities = new List<City>();
            foreach (var (cp, currentCities) in citiesGroupedByPostalCode)
            {
                foreach (var city in currentCities)
                {
                    // The lookup runs once per city, and every city gets the country stored for
                    // countryCode.
                    var country = await CountryService.FirstOrDefaultByCountryCodeAsync(countryCode);
                    var obj = new City { PostalCode = cp, Name = city, Country = country };
                    cities.Add(obj);
                }
            }


            await CityService.InsertAllAsync(cities);

            ClientAppSettings.HasCitiesImported = true;

        }

        /// <summary>
        /// Imports all countries in the database if the countries are not contained in the persistence DB.
        /// </summary>
        /// <returns>The list of <see cref="Task" />.</returns>
        public async Task ImportCountriesAsync()
        {
            if (ClientAppSettings.HasCountriesImported)
            {
                return;
            }

            var codes = ResourceHelper.ReadAsString("CountryCodes", Extension.json);
            var countryFRTask = ResourceHelper.ReadAsString("CountryFr", Extension.json);
            var countryENTask = ResourceHelper.ReadAsString("CountryEn", Extension.json);
            var countryNLTask = ResourceHelper.ReadAsString("CountryNl", Extension.json);

            var countryIsoCode = JsonConvert.DeserializeObject<CountryIsoCodeBindingModel>(codes);
            var countryFr = JsonConvert.DeserializeObject<CountryImportBindingModel>(countryFRTask);
            var countryEn = JsonConvert.DeserializeObject<CountryImportBindingModel>(countryENTask);
            var countryNl = JsonConvert.DeserializeObject<CountryImportBindingModel>(countryNLTask);

            var countries = new List<Country>();

            // The four resources are parallel lists matched by index. Entry i of each name list
            // must belong to IsoCodes[i], and each name list needs at least as many entries as
            // IsoCodes, or the indexing fails.
            for (int i = 0; i < countryIsoCode.IsoCodes.Count; i++)
            {
                var country = new Country
                {
                    CountryCode = countryIsoCode.IsoCodes[i],
                    NameFR = countryFr.Countries[i],
                    NameEN = countryEn.Countries[i],
                    NameNL = countryNl.Countries[i]
                };

                countries.Add(country);
            }

            await CountryService.AddOrUpdateAllAsync(countries);

            ClientAppSettings.HasCountriesImported = true;
        }

        #endregion Methods
    }
}
