/*
 * Keeps locally stored contacts in step with a remote copy. Local edits set IsDirty so
 * GetAllUnSyncedAsync returns them as upsert binding models, while UpsertAllAsync stores incoming
 * contacts with IsDirty cleared. Removal only flags a row as Deleted, and GetAllAsync leaves such
 * rows out. Reads pass the current language from LangService to the repository, and each write
 * that changes data is committed through the unit of work right after the repository call. The
 * birthday methods load contacts with a birthdate and either filter them by days until the next
 * birthday or hand each one to the notification manager.
 */
using System.Data;

using AutoMapper;
using AutoMapper.Internal;

using Quaritro.Persistence.Services;
using Quaritro.Persistence.UnitOfWorks;
using DynamicData.Kernel;
using IdentityModel;
using Microsoft.Extensions.Logging;
using Microsoft.IdentityModel.Tokens;
using Postcard.Mobile.Api.BindingModels.Contact;
using Postcard.Mobile.Api.Client;
using Postcard.Mobile.Client.Sydatia.Core.Handler.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Models;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Contact;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Recipients;
using Postcard.Mobile.Data.Entities;
using Postcard.Mobile.Data.Repositories.Extentions;
using Postcard.Mobile.Data.Repositories.Interfaces;

namespace Postcard.Mobile.Client.Sydatia.Core.Services
{
    /// <summary>
    /// Repository, UnitOfWork and Mapper come from EntityService through the base constructor call.
    /// </summary>
    public class ContactService
        : EntityService<string, Contact, IContactRepository>,
            IContactService
    {
        public ContactService(
            IUnitOfWork unitOfWork,
            IContactRepository repository,
            IMapper mapper,
            ILangProviderService langService,
            IBirthdayNotificationManager birthdayNotificationManager
        )
            : base(unitOfWork, repository, mapper)
        {
            // These checks run only after the base constructor has already received the first
            // three arguments.
            ArgumentNullException.ThrowIfNull(unitOfWork, nameof(unitOfWork));
            ArgumentNullException.ThrowIfNull(repository, nameof(repository));
            ArgumentNullException.ThrowIfNull(mapper, nameof(mapper));
            ArgumentNullException.ThrowIfNull(langService, nameof(langService));
            ArgumentNullException.ThrowIfNull(
                birthdayNotificationManager, nameof(birthdayNotificationManager)
            );

            LangService = langService;
            BirthdayNotificationManager = birthdayNotificationManager;
        }

        private ILangProviderService LangService { get; }

        private IBirthdayNotificationManager BirthdayNotificationManager { get; }

        public Task<List<ContactItemViewModel>> GetAllAsync(
            CancellationToken cancellationToken
        )
        {
            // Passing false selects only contacts whose Deleted flag is not set, so soft-removed
            // contacts drop out of the list.
            return Repository
                .GetAllByDeletedAsync<ContactItemViewModel>(
                    false, LangService.Language(), cancellationToken
                );
        }

        public Task<List<ContactUpsertBindingModel>> GetAllUnSyncedAsync(
            CancellationToken cancellationToken
        )
        {
            // Passing true selects rows changed locally since the last UpsertAllAsync, mapped
            // straight to binding models.
            return Repository
                .GetAllByIsDirtyAsync<ContactUpsertBindingModel>(
                    true, LangService.Language(), cancellationToken
                );
        }

        public async Task<RecipientItemViewModel?> GetHasRecipientAsync(
            string id, CancellationToken cancellationToken = default
        )
        {
            var contact = await Repository
                .SingleOrDefaultAsync<ContactItemViewModel>(
                    id, LangService.Language(), cancellationToken
                );

            // The contact is null when no row matches id, and Map converts whatever was found into
            // a recipient view model.
            return Mapper.Map<RecipientItemViewModel>(contact);
        }

        public Task<Contact?> GetAsync(string id, CancellationToken cancellationToken)
        {
            return Repository.SingleOrDefaultAsync(id, cancellationToken);
        }

        public Task AddAsync(Contact contact, CancellationToken cancellationToken)
        {
            // Setting IsDirty makes the new contact appear in GetAllUnSyncedAsync until a later
            // UpsertAllAsync stores it with the flag cleared.
            contact.IsDirty = true;
            Repository.Insert(contact);

            return UnitOfWork
                .CommitAsync(cancellationToken);
        }

        public Task UpdateAsync(Contact contact, CancellationToken cancellationToken)
        {
            contact.IsDirty = true;
            Repository.Update(contact);

            return UnitOfWork.CommitAsync(cancellationToken);
        }

        public async Task UpsertAllAsync(
            List<Contact> contacts, CancellationToken cancellationToken
        )
        {
            // A null or empty list writes nothing and skips the commit.
            if (!contacts.IsNullOrEmpty())
            {
                foreach (var contact in contacts)
                {
                    // Incoming contacts count as already synced, so they are not returned again by
                    // GetAllUnSyncedAsync.
                    contact.IsDirty = false;
                }

                await Repository
                    .InsertOrUpdateAllAsync(contacts, cancellationToken);

                await UnitOfWork.CommitAsync(cancellationToken);
            }
        }

        public async Task RemoveAsync(string id, CancellationToken cancellationToken)
        {
            var entity = await Repository.SingleOrDefaultAsync(id, cancellationToken);

            // If no contact has this id, entity is null and this line throws
            // NullReferenceException before anything is saved. The row is kept but flagged, so the
            // deletion itself stays dirty and is returned by GetAllUnSyncedAsync.
            entity!.Deleted = true;
            entity.IsDirty = true;

            Repository.Update(entity);

            await UnitOfWork.CommitAsync(cancellationToken);
        }

        public async Task<List<ContactItemViewModel>> GetContactsWithUpcomingBirthdaysAsync(
            int days, CancellationToken cancellationToken
        )
        {
            var contacts = await Repository.GetAllByHasBirthdateAsync<ContactItemViewModel>(
                LangService.Language(), 3, cancellationToken
            );

            var today = DateTime.Today;

            return contacts.Where(contact =>
            {
                // The day is clamped to the month length, so a 29 February birthday becomes 28
                // February in a non-leap year.
                var day = new DateTime(
                    today.Year,
                    contact.Birthday.Month,
                    Math.Min(contact.Birthday.Day, DateTime.DaysInMonth(today.Year, contact.Birthday.Month))
                );
                var daysUntilBirthday = (day - today).Days;

                // A birthday already past this year is moved to next year. Example: today 30
                // December, birthday 2 January gives about -362 days, and after adding a year it
                // gives 3.
                if (daysUntilBirthday < 0)
                {
                    day = day.AddYears(1);
                    daysUntilBirthday = (day - today).Days;
                }

                // Today's birthday counts as 0 days, and a negative days argument matches no
                // contact.
                return daysUntilBirthday >= 0 && daysUntilBirthday <= days;
            }).AsList();
        }

        public async Task GenerateBirthdayReminderNotificationsAsync(
            CancellationToken cancellationToken
        )
        {
            var contacts = await Repository.GetAllByHasBirthdateAsync<ContactItemViewModel>(
                LangService.Language(), 0, cancellationToken
            );

            foreach (var contact in contacts)
            {
                var notification = new BirthdayNotification
                {
                    Id        = contact.Id,
                    FirstName = contact.FirstName,
                    LastName  = contact.LastName,
                    Birthday  = contact.Birthday,
                };
                // Every loaded contact is scheduled with the same lead time, and the contact's Id
                // becomes the notification Id.
                BirthdayNotificationManager.ScheduleNotification(
                    notification, Constants.BirthdayNotification.LeadTime
                );
            }
        }
    }
}
