/*
 * Moves every non-deleted recipient row into the contacts table once, guarded by a persisted flag
 * in the app preferences. The flag is checked first and is set only after the contacts are
 * inserted and the old recipient rows are removed. A failure in between therefore leaves the flag
 * unset, and the migration runs again on a later call. An empty recipient set still sets the flag.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using AutoMapper;

using DynamicData.Kernel;

using Microsoft.EntityFrameworkCore;

using Postcard.Mobile.Client.Sydatia.Core.Handler.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Preference.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Data.Entities;

namespace Postcard.Mobile.Client.Sydatia.Core.Services
{
    public class RecipientsMigrationService : IRecipientsMigrationService
    {
        public RecipientsMigrationService(IMapper mapper, ISydatiaAppPreferences sydatiaAppPreferences, IRecipientService recipientService, IContactService contactService)
        {
            Mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
            SydatiaAppPreferences = sydatiaAppPreferences ?? throw new ArgumentNullException(nameof(sydatiaAppPreferences));
            RecipientService = recipientService ?? throw new ArgumentNullException(nameof(recipientService));
            ContactService = contactService ?? throw new ArgumentNullException(nameof(contactService));
        }

        IMapper Mapper { get; }
        ISydatiaAppPreferences SydatiaAppPreferences { get; }
        IRecipientService RecipientService { get; }
        IContactService ContactService { get; }

        public async Task MigratesToContactsTableAsync(CancellationToken cancellationToken)
        {
            // Once the flag is set, the method returns without reading or writing either table.
            if (SydatiaAppPreferences.IsMigrated) return;

            var currentRecipients = await RecipientService
                .Where(r => r.Deleted == false)
                .ToListAsync(cancellationToken);

            // With no live recipients there is nothing to copy, so the flag is set straight away.
            if (!currentRecipients.Any())
            {
                SydatiaAppPreferences.IsMigrated = true;
                return;
            }

            var contacts = currentRecipients.ConvertAll(r =>
            {
                return Mapper.Map<Contact>(r);
            });

            // Contacts are written before the recipients are removed, so rows are deleted only
            // after their copies exist.
            await ContactService.InsertAllAsync(contacts, cancellationToken);

            var recipientIds = currentRecipients.Select(r => r.Id).AsList();

            // Only the ids read above are passed for removal, so recipients already marked deleted
            // are left where they are.
            await RecipientService.RemoveRangeAsync(recipientIds);

            SydatiaAppPreferences.IsMigrated = true;
        }
    }
}
