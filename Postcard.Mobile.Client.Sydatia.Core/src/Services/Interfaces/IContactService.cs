/*
 * Contact storage built on a generic entity service for Contact. Reads return list-item view
 * models, a single entity whose result is nullable, or upsert binding models for contacts not yet
 * synced. Writes add, update, upsert a list, or remove by string id.
 */
using Postcard.Mobile.Api.BindingModels.Contact;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Contact;
using Postcard.Mobile.Data.Entities;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;

public interface IContactService : Quaritro.Persistence.Services.IEntityService<Contact>
{
    Task<List<ContactItemViewModel>> GetAllAsync(CancellationToken cancellationToken = default);

    Task<List<ContactUpsertBindingModel>> GetAllUnSyncedAsync(CancellationToken cancellationToken = default);

    Task<Contact?> GetAsync(string id, CancellationToken cancellationToken = default);

    Task AddAsync(Contact contact, CancellationToken cancellationToken = default);

    Task UpdateAsync(Contact contact, CancellationToken cancellationToken = default);

    Task UpsertAllAsync(List<Contact> contacts, CancellationToken cancellationToken = default);

    Task RemoveAsync(string id, CancellationToken cancellationToken = default);
}
