/*
 * Replaces the local country list with the country data shipped as embedded JSON resources, at
 * most once for each value of the version marker held in app settings. On the very first launch,
 * the marker is only recorded, on the basis that the bundled database is already current.
 * Otherwise the existing countries are flagged Deleted and kept, new rows are built from four
 * position-aligned lists, and everything is written in one AddOrUpdateAllAsync call. The marker is
 * stored only after that call returns, so a failure leaves the old marker and the update is tried
 * again next time.
 */
using Quaritro.Xamarin.CrossPlatform;
using Flurl;
using Flurl.Http.Configuration;
using Newtonsoft.Json;
using Postcard.Mobile.Client.Sydatia.Core.Helpers;
using Postcard.Mobile.Client.Sydatia.Core.Models;
using Postcard.Mobile.Client.Sydatia.Core.Resources;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Settings.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Postcard.Mobile.Client.Sydatia.Core.Services;

public class CountryUpdaterService : ICountryUpdaterService
{
    private ICountryService CountryService { get; }
    private IClientAppSettings ClientAppSettings { get; }
    private ICrashTrackerService CrashTrackerService { get; }
    private readonly string UPDATED_COUNTRIES_VERSION = "2025-02-28";
    private readonly CrossPlateformResourcesHelper ResourceHelper = new();

    public CountryUpdaterService(ICountryService countryService, IClientAppSettings clientAppSettings, ICrashTrackerService crashTrackerService)
    {
        ArgumentNullException.ThrowIfNull(countryService, nameof(countryService));
        ArgumentNullException.ThrowIfNull(clientAppSettings, nameof(clientAppSettings));
        ArgumentNullException.ThrowIfNull(crashTrackerService, nameof(crashTrackerService));
        CountryService = countryService;
        ClientAppSettings = clientAppSettings;
        CrashTrackerService = crashTrackerService;
    }

    public async Task UpdateCountriesAsync(CancellationToken cancelationToken = default)
    {
        // On the first launch the work is skipped but the marker is still set. This stops later
        // launches from importing over the bundled data.
        if (Microsoft.Maui.ApplicationModel.VersionTracking.IsFirstLaunchEver)
        {
            ClientAppSettings.UpdatedCountriesVersion = UPDATED_COUNTRIES_VERSION;
            CrashTrackerService.Log($"No need to update because initial database is already up to date");
            return;
        }

        if (ClientAppSettings.UpdatedCountriesVersion == UPDATED_COUNTRIES_VERSION)
        {
            CrashTrackerService.Log($"Countries already up to date");
            return;
        }

        // Read embedded resources from file
        CrashTrackerService.Log($"Loading country resources from embedded files");

        var isoJson = ResourceHelper.ReadAsString("CountryCodes", Extension.json);
        var countryFrJson = ResourceHelper.ReadAsString("CountryFr", Extension.json);
        var countryEnJson = ResourceHelper.ReadAsString("CountryEn", Extension.json);
        var countryNlJson = ResourceHelper.ReadAsString("CountryNl", Extension.json);

        CrashTrackerService.Log($"Deserializing country data");

        // The names for the three languages are matched to codes by position. Entry n of each name
        // list must belong to code n, and each name list must be at least as long as the code
        // list.
        var ISOCodes = JsonConvert.DeserializeObject<CountryIsoCodeBindingModel>(isoJson)!.IsoCodes;
        var CountriesFR = JsonConvert.DeserializeObject<CountryImportBindingModel>(countryFrJson)!.Countries;
        var CountriesEN = JsonConvert.DeserializeObject<CountryImportBindingModel>(countryEnJson)!.Countries;
        var CountriesNL = JsonConvert.DeserializeObject<CountryImportBindingModel>(countryNlJson)!.Countries;

        CrashTrackerService.Log($"Fetching current countries from database");

        // This uses the default filteredDeleted value, so it reads only what the repository
        // returns under its deleted filter.
        var countries = await CountryService.ToListAsync(cancellationToken: cancelationToken);

        CrashTrackerService.Log($"Current countries found: {countries.Count}");
        CrashTrackerService.Log($"Marking current countries as deleted");

        var allCountries = new List<Data.Entities.Country>();
        foreach (var country in countries)
        {
            // Old rows are soft-deleted rather than removed, so they are saved again with Deleted
            // set while the new list is added alongside them.
            country.Deleted = true;
        }

        allCountries.AddRange(countries);

        CrashTrackerService.Log($"{allCountries.Count} countries marked as deleted");
        CrashTrackerService.Log($"Adding new country list");

        foreach (var isoCode in ISOCodes)
        {
            // IndexOf returns the first position of the code. For example, the code at position 3
            // takes element 3 from the French, English and Dutch name lists.
            int index = ISOCodes.IndexOf(isoCode);

            var country = new Data.Entities.Country
            {
                CountryCode = isoCode,
                NameFR = CountriesFR[index],
                NameEN = CountriesEN[index],
                NameNL = CountriesNL[index],
            };

            allCountries.Add(country);
        }

        CrashTrackerService.Log($"{ISOCodes.Count} new countries added");
        CrashTrackerService.Log($"Updating countries in database");

        await CountryService.AddOrUpdateAllAsync(allCountries, cancelationToken);

        CrashTrackerService.Log($"Countries updated successfully");
        // The marker is set only after a successful save, so the early-return check above skips
        // every later call.
        ClientAppSettings.UpdatedCountriesVersion = UPDATED_COUNTRIES_VERSION;
        CrashTrackerService.Log("UpdatedCountriesVersion set to latest version: " + UPDATED_COUNTRIES_VERSION);
    }
}
