/*
 * Declares contact storage on top of IEntityService keyed by string, which matches the string id
 * taken by the lookup and removal methods. Contacts come back either as Contact entities or as
 * ContactItemViewModel items. The interface also provides unsynced contacts as upsert binding
 * models, a bulk upsert, a birthday lookup and reminder generation. Every method takes an optional
 * cancellation token.
 */
using Quaritro.Persistence.Services;
using Postcard.Mobile.Api.BindingModels.Contact;
using Postcard.Mobile.Data.Entities;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Contact;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Recipients;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace Postcard.Mobile.Client.Sydatia.Core.Handler.Interfaces;

public interface IContactService : IEntityService<string, Contact>
{
    Task<List<ContactItemViewModel>> GetAllAsync(CancellationToken cancellationToken = default);
    /// <summary>
    /// Returns ContactUpsertBindingModel items from the Api binding models namespace rather than
    /// Contact entities.
    /// </summary>
    Task<List<ContactUpsertBindingModel>> GetAllUnSyncedAsync(CancellationToken cancellationToken = default);
    /// <summary>
    /// Takes a contact id and returns a RecipientItemViewModel, not a bool, even though its name
    /// contains Has.
    /// </summary>
    Task<RecipientItemViewModel> GetHasRecipientAsync(string id, CancellationToken cancellationToken = default);
    Task<Contact> GetAsync(string id, CancellationToken cancellationToken = default);
    Task AddAsync(Contact contact, CancellationToken cancellationToken = default);
    Task UpdateAsync(Contact contact, CancellationToken cancellationToken = default);
    Task UpsertAllAsync(List<Contact> contacts, CancellationToken cancellationToken = default);
    Task RemoveAsync(string id, CancellationToken cancellationToken = default);
    /// <summary>
    /// days is a plain int with no default, so each caller must supply it.
    /// </summary>
    Task<List<ContactItemViewModel>> GetContactsWithUpcomingBirthdaysAsync(int days, CancellationToken cancellationToken = default);
    Task GenerateBirthdayReminderNotificationsAsync(CancellationToken cancellationToken = default);
}
