/*
 * Brings the stored cities of one country in line with a bundled JSON resource of "postal
 * code|name" entries, running once per value of a version constant kept in app settings. The
 * resource is parsed into postal codes mapped to upper-cased names. These become City objects tied
 * to the country and are compared with the stored cities through "postalcode|lowercase name" keys.
 * Keys found only in storage mark cities to delete, together with every recipient whose city has
 * such a key, and keys found only in the resource become new cities. Recipients are deleted first,
 * then cities, then new cities are inserted, and the version is saved last.
 */
using System.Collections.Frozen;
using DynamicData.Kernel;
using Postcard.Mobile.Client.Sydatia.Core.Models;
using Postcard.Mobile.Client.Sydatia.Core.Resources;
using Postcard.Mobile.Client.Sydatia.Core.Resources;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Settings.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.City;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Recipients;
using Postcard.Mobile.Data.Entities;
using Newtonsoft.Json;

namespace Postcard.Mobile.Client.Sydatia.Core.Services
{
    public class CityUpdaterService : ICityUpdaterService
    {
        private ICountryService CountryService { get; }
        private ICityService CityService { get; }
        private IRecipientService RecipientService { get; }
        public ICrashTrackerService CrashTrackerService { get; }
        private IClientAppSettings ClientAppSettings { get; }

        private readonly CrossPlateformResourcesHelper ResourceHelper = new CrossPlateformResourcesHelper();
        /// <summary>
        /// Compared with ClientAppSettings.UpdatedCitiesVersion, so changing this value makes the
        /// next call run the whole sync again.
        /// </summary>
        private readonly string UPDATED_CITIES_VERSION = "2024-10-07";


        public CityUpdaterService(
                    ICountryService countryService,
                    ICityService cityService,
                    IClientAppSettings clientAppSettings,
                    IRecipientService recipientService,
                    ICrashTrackerService crashTrackerService
                    )
        {
            ArgumentNullException.ThrowIfNull(countryService, nameof(countryService));
            ArgumentNullException.ThrowIfNull(cityService, nameof(cityService));
            ArgumentNullException.ThrowIfNull(clientAppSettings, nameof(clientAppSettings));
            ArgumentNullException.ThrowIfNull(recipientService, nameof(recipientService));
            ArgumentNullException.ThrowIfNull(crashTrackerService, nameof(crashTrackerService));

            CountryService = countryService;
            CityService = cityService;
            ClientAppSettings = clientAppSettings;
            RecipientService = recipientService;
            CrashTrackerService = crashTrackerService;
        }

        /// <summary>
        /// countryCode picks which stored cities are compared and which country new cities attach
        /// to; the resource read is the same whatever the code.
        /// </summary>
        public async Task UpdateCitiesAsync(string countryCode = "BE")
        {
            // The version is written only at the very end, so an exception anywhere below leaves
            // it unchanged and the next call starts over.
            if (ClientAppSettings.UpdatedCitiesVersion == UPDATED_CITIES_VERSION)
            {
                CrashTrackerService.Log("Cities already updated");
                return;
            }

            //We start to update the cities
            CrashTrackerService.Log("Update cities started");

            //We get the cities from the json file
            string json = ResourceHelper.ReadAsString("BelgiumPostalCode", Extension.json);
            CityBindingModel vm = JsonConvert.DeserializeObject<CityBindingModel>(json);

            Dictionary<string, HashSet<string>> postalCodes = new();

            foreach (var city in vm.Cities)
            {
                // Each entry must contain a '|'; only the first two parts are used, as postal code
                // and name.
                var c = city.Split('|');

                string postalCode = c[0];
                string name = c[1];

                HashSet<string>? cityNames = null;
                if (!postalCodes.TryGetValue(postalCode, out cityNames))
                {
                    // create a new set of city names for this postal code
                    postalCodes[postalCode] = cityNames = new();
                }

                // Upper-casing makes spellings that differ only in case under one postal code
                // collapse into one entry, e.g. "1000|Bruxelles" and "1000|BRUXELLES" give a
                // single "BRUXELLES".
                cityNames.Add(name.ToUpper());
            }

            //We generate a list of cities
            List<City> cities = [];

            // This country object is attached to every City built below and to every inserted
            // city.
            var country = await CountryService.FirstOrDefaultByCountryCodeAsync(countryCode);

            //We generate the cities
            CrashTrackerService.Log($"Country found: {country.NameEN}");

            foreach (var (postalCode, citiesString) in postalCodes)
            {
                cities.AddRange(citiesString.Select(city => new City
                {
                    PostalCode = postalCode,
                    Name = city,
                    Country = country
                }));
            }

            //Get current cities
            var currentCities = await CityService.ToListWithCountryCodeAsync(countryCode);

            // Both sides use the same key form, postal code and lowercased name joined by '|', so
            // a stored "1000|BRUXELLES" and a resource "BRUXELLES" under 1000 both become
            // "1000|bruxelles".
            var citiesSet = currentCities.Select(c => $"{c.PostalCode}|{c.Name.ToLower()}").ToFrozenSet();
            var newCitiesSet = cities.Select(c => $"{c.PostalCode}|{c.Name.ToLower()}").ToFrozenSet();

            // citiesRemoved holds stored keys absent from the resource, citiesAdded holds resource
            // keys absent from storage, and keys present on both sides are left untouched.
            var citiesRemoved = citiesSet.Except(newCitiesSet);
            var citiesAdded = newCitiesSet.Except(citiesSet);

            HashSet<int> recipientIdsToDelete = [];
            HashSet<int> citiesIdsToDelete = [];

            //We get the recipients of the removed cities and that will be deleted
            var recipients = await RecipientService.GetAllAsync(false);
            // A recipient whose city key is among the removed ones is queued for deletion along
            // with its city id; the HashSets drop repeats when several recipients share a city.
            foreach (var recipient in recipients)
            {
                if (citiesRemoved.Contains($"{recipient.City.PostalCode}|{recipient.City.Name.ToLower()}"))
                {
                    recipientIdsToDelete.Add(recipient.Id);
                    citiesIdsToDelete.Add(recipient.City.Id);
                }
            }


            //We get the cities removed
            foreach (var x in citiesRemoved)
            {
                var xSplit = x.Split('|');

                string zip = xSplit[0];
                string cityName = xSplit[1];
                
                //We get the city from the database
                var city = currentCities.FirstOrDefault(c => c.PostalCode == zip && c.Name.ToLower() == cityName);

                //If the city exists, we add the Id to the list
                if (city is not null)
                    citiesIdsToDelete.Add(city.Id);
            }

            // Recipients are removed before cities, so no remaining recipient refers to a city
            // that is about to be deleted.
            if (recipientIdsToDelete.Count > 0)
            {
                //we start to delete the recipients
                CrashTrackerService.Log($"Start deleting recipients ids");

                await RecipientService.RemoveRangeAsync(recipientIdsToDelete.AsList());

                CrashTrackerService.Log($"Finished deleting recipients ids");
            }

            if (citiesIdsToDelete.Count > 0)
            {
                //we start to delete the cities
                CrashTrackerService.Log($"Start deleting cities that should be deleted");
                await CityService.DeleteAllAsync(citiesIdsToDelete);
                CrashTrackerService.Log($"Finished deleting cities that should be deleted");
            }

            //We add the new cities
            List<City> newCities = [];

            // Names here come from the lowercase key, so an inserted name is the upper-cased form
            // of that key, not the resource's original text.
            foreach (var x in citiesAdded)
            {
                var xSplit = x.Split('|');
                
                string zip = xSplit[0];
                string name = xSplit[1];

                City city = new()
                {
                    PostalCode = zip,
                    Name = name.ToUpper(),
                    Country = country
                };

                newCities.Add(city);
            }

            if (newCities.Count > 0)
            {
                //There's new cities...we insert them
                //we start to insert the new cities
                CrashTrackerService.Log($"Start inserting {newCities.Count} new cities");
                await CityService.InsertAllAsync(newCities);
                CrashTrackerService.Log($"Finish inserting {newCities.Count} new cities");
            }



            // Reached only after all deletes and inserts have completed, which keeps a failed run
            // retryable.
            ClientAppSettings.UpdatedCitiesVersion = UPDATED_CITIES_VERSION;

            CrashTrackerService.Log("Cities updated");
        }
    }
	
}
