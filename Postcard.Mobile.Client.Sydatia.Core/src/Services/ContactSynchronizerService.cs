/*
 * Pulls contact changes from the server and stores them locally, sending unsynced local contacts
 * up in the same call. SyncAllAsync runs only when the user is logged in and a network is
 * available. It then sends the unsynced contacts together with a since-timestamp and passes the
 * server's answer to UpsertAsync. UpsertAsync drops entries that lack a usable country or city,
 * and links the rest to local Country and City entities before saving them. It then moves the
 * stored LastContactSync forward, so later calls without an explicit timestamp ask only for newer
 * changes.
 */
using AutoMapper;
using DynamicData.Kernel;
using Microsoft.IdentityModel.Tokens;
using Nito.Disposables.Internals;
using Postcard.Mobile.Api.BindingModels.Contact;
using Postcard.Mobile.Api.Client;
using Postcard.Mobile.Api.Client.Exceptions;
using Postcard.Mobile.Client.Sydatia.Core.Handler.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Preference.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Data.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Postcard.Mobile.Client.Sydatia.Core.Services;

public class ContactSynchronizerService : IContactSynchronizerService
{
    public ContactSynchronizerService(IPostcardClient client,
        IContactService contactService,
        ICountryService countryService,
        ICityService cityService,
        ILoginService loginService,
        IConnectivityService connectivityService,
        IMapper mapper,
        ISydatiaAppPreferences preferences,
        IPingPreferences pingPreferences,
        ICrashTrackerService crashes,
        IExceptionsInteractionHandler exceptionsHandler)
    {
        Client = client ?? throw new ArgumentNullException(nameof(client));
        ContactService = contactService ?? throw new ArgumentNullException(nameof(contactService));
        CountryService = countryService ?? throw new ArgumentNullException(nameof(countryService));
        Mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
        Preferences = preferences ?? throw new ArgumentNullException(nameof(preferences));
        CityService = cityService ?? throw new ArgumentNullException(nameof(cityService));
        LoginService = loginService ?? throw new ArgumentNullException(nameof(loginService));
        ConnectivityService = connectivityService ?? throw new ArgumentNullException(nameof(connectivityService));
        PingPreferences = pingPreferences ?? throw new ArgumentNullException(nameof(pingPreferences));
        Crashes = crashes ?? throw new ArgumentNullException(nameof(crashes));
        ExceptionsHandler = exceptionsHandler ?? throw new ArgumentNullException(nameof(exceptionsHandler));
    }

    private ILoginService LoginService { get; }
    private IContactService ContactService { get; }
    private ICityService CityService { get; }
    private ICountryService CountryService { get; }
    private IPostcardClient Client { get; }
    private IConnectivityService ConnectivityService { get; }
    private IMapper Mapper { get; }
    private ISydatiaAppPreferences Preferences { get; }
    private IPingPreferences PingPreferences { get; }
    private ICrashTrackerService Crashes { get; }
    private IExceptionsInteractionHandler ExceptionsHandler { get; }

    /// <summary>
    /// A null dateTimeOffset means "since the last stored sync". Any non-null value replaces the
    /// stored one for this call only.
    /// </summary>
    public async Task SyncAllAsync(CancellationToken cancellationToken, DateTimeOffset? dateTimeOffset)
    {
        var isLoggedIn = await LoginService.IsLoggedInAsync(cancellationToken);
        if (!isLoggedIn) return;

        // The connectivity check is synchronous and runs after the login check. Either failing
        // ends the call silently, with nothing sent or tracked.
        var isConnected = ConnectivityService.CheckConnectivity();
        if (!isConnected) return;

        var unSyncedContacts = await ContactService.GetAllUnSyncedAsync(cancellationToken);

        // ForceSyncAllAsync passes DateTimeOffset.MinValue here, so the request covers every
        // change rather than only those since the stored sync time.
        var lastUpdate = dateTimeOffset ?? Preferences.LastContactSync;
        try
        {
            var contactUpsertBindingModels = await Client.Contacts.SyncAsync(unSyncedContacts, lastUpdate, cancellationToken);
            await UpsertAsync(contactUpsertBindingModels, cancellationToken);
        }
        catch (ObsoleteAppVersionApiException exc)
        {
            ExceptionsHandler.Handle(exc);
            // An obsolete-version failure is handed to the interaction handler and then rethrown
            // to the caller. Other failures are only tracked and swallowed, and in those cases
            // LastContactSync keeps its old value.
            throw;
        }
        catch (RequestFailedException exc)
        {
            var properties = new Dictionary<string, string?>
            {
                { "lastUpdate", $"{lastUpdate}" },
                { "email", PingPreferences.Email ?? string.Empty },
            };
            Crashes.TrackError(exc, properties);
        }
        catch (Exception exc)
        {
            Crashes.TrackError(exc);
        }
    }

    public Task ForceSyncAllAsync(CancellationToken cancellationToken = default)
        => SyncAllAsync(cancellationToken, DateTimeOffset.MinValue);

    private async Task UpsertAsync(List<ContactUpsertBindingModel> contactUpsertBindingModels, CancellationToken cancellationToken)
    {
        // A null or empty server answer returns early, so LastContactSync is not changed when
        // there is nothing to apply.
        if (contactUpsertBindingModels.IsNullOrEmpty()) return;

        // The contacts are mapped in one batch and null results are dropped. The binding models
        // are then matched back to their contacts by Id compared as a string.
        var contacts = Mapper.Map<List<Contact>>(contactUpsertBindingModels).WhereNotNull().AsList();
        int contactMappedCount = contacts.Count;
        int i = 0;
        while (i < contactUpsertBindingModels.Count)
        {
            // Once every mapped contact has been removed, the loop stops early. The empty list is
            // still upserted, and the sync time is still advanced.
            if (contactMappedCount == 0) break;
            var contactUpsertBindingModel = contactUpsertBindingModels[i];
            if (string.IsNullOrWhiteSpace(contactUpsertBindingModel.Country.CodeISO) || string.IsNullOrWhiteSpace(contactUpsertBindingModel.City))
            {
                // A binding model with a blank country code or a blank city loses its contact. For
                // example, a model with City "" is dropped, while its LastUpdate still counts
                // toward the new sync time.
                contacts.RemoveAll(c => c.Id == contactUpsertBindingModel.Id.ToString());
                contactMappedCount = contacts.Count;
            }
            else
            {
                // The code is upper-cased before lookup, so "fr" and "FR" resolve to the same
                // local country.
                var countryCode = contactUpsertBindingModel.Country.CodeISO.ToUpper();
                var country = await CountryService.FirstOrDefaultByCountryCodeAsync(countryCode, cancellationToken);

                City? city = null;
                // This finds the city by postal code and name, then loads the full entity by its
                // id. When no match exists, the fallback below builds a new City with the name
                // upper-cased (for example "Lyon" becomes "LYON"), linked to the resolved country.
                var cityItem = CityService.FindWithPostalCodeAndCityName(contactUpsertBindingModel.PostalCode, contactUpsertBindingModel.City);
                if (cityItem != null)
                    city = await CityService.FirstOrDefaultAsync(cityItem.Id, cancellationToken);
                city ??= new City
                {
                    Name = contactUpsertBindingModel.City.ToUpper(),
                    PostalCode = contactUpsertBindingModel.PostalCode,
                    Country = country,
                };

                var contact = contacts.Find(c => c.Id == contactUpsertBindingModel.Id.ToString());
                // A contact whose country code has no local Country row is dropped instead of
                // being saved without a country.
                if (contact != null && country == null)
                {
                    contacts.Remove(contact);
                    contactMappedCount = contacts.Count;
                }
                else if (contact != null)
                {
                    contact.Country = country;
                    contact.CountryId = country.Id;

                    contact.City = city;
                    contact.CityId = city.Id;
                }
            }

            i++;
        }

        await ContactService.UpsertAllAsync(contacts, cancellationToken);
        // The newest LastUpdate among all received models becomes the next since-timestamp,
        // including models whose contacts were dropped above.
        var lastUpdate = contactUpsertBindingModels.Max(c => c.LastUpdate);
        Preferences.LastContactSync = lastUpdate;
    }
}
