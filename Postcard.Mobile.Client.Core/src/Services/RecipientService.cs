/*
 * Reads and writes recipients through the repository and the unit of work. Reads project to
 * RecipientItemViewModel and pass the current language as a projection parameter. The card-scoped
 * reads filter in memory by the recipient ids on the card's addresses. Each write method commits
 * right away. Inserts stamp LastSend with the current local time in ticks. RemoveAsync deletes a
 * row, while RemoveRangeAsync only flags rows as deleted.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;
using Quaritro.Persistence.Services;
using Quaritro.Persistence.UnitOfWorks;
using DynamicData.Kernel;
using Microsoft.EntityFrameworkCore;
using Postcard.Mobile.Api.Client;
using Postcard.Mobile.Client.Core.Services.Interfaces;
using Postcard.Mobile.Client.Core.ViewModels.Recipients;
using Postcard.Mobile.Data.Entities;
using Postcard.Mobile.Data.Repositories.Interfaces;
using System.Linq.Expressions;

namespace Postcard.Mobile.Client.Core.Services
{
    public class RecipientService
        : EntityService<int, Recipient, IRecipientRepository>, IRecipientService
    {
        public RecipientService(
            IUnitOfWork unitOfWork,
            IRecipientRepository repository,
            IMapper mapper,
            ILangProviderService langService,
            ICardService cardService,
            IContactRepository contactRepository)
            : base(unitOfWork, repository, mapper)
        {
            // All three extra dependencies are required, and a null one throws at construction.
            LangService = langService ?? throw new ArgumentNullException(nameof(langService));
            CardService = cardService ?? throw new ArgumentNullException(nameof(cardService));
            ContactRepository = contactRepository ?? throw new ArgumentNullException(nameof(contactRepository));
        }

        #region Private members
        private ILangProviderService LangService { get; }
        private ICardService CardService { get; }
        private IContactRepository ContactRepository { get; }
        #endregion

        /// <summary>
        /// Gets all recipients
        /// </summary>
        public Task<List<RecipientItemViewModel>> GetAllAsync(bool deleted = false, CancellationToken cancellationToken = default)
        {
            // The language goes in the parameter object handed to the repository along with the
            // deleted flag.
            return Repository.GetAllAsync<RecipientItemViewModel>(
                deleted,
                new
                {
                    lang = LangService.Language()
                },
                cancellationToken);
        }

        /// <summary>
        /// Throws on a null card. All recipients are fetched first, and then only those whose id
        /// appears as a RecipientId among the card's addresses are kept. For addresses pointing to
        /// recipients 3 and 7, only those two are returned.
        /// </summary>
        public async Task<List<RecipientItemViewModel>> GetAllForCardAsync(Card card, bool deleted = false, CancellationToken cancellationToken = default)
        {
            if (card == null) throw new ArgumentNullException(nameof(card));

            var recipients = await Repository.GetAllAsync<RecipientItemViewModel>(
                deleted,
                new
                {
                    lang = LangService.Language()
                },
                cancellationToken);

            var cardAddressIds = card.CardAddresses.Select(ca => ca.RecipientId).AsList();
            return recipients.Where(r => cardAddressIds.Contains(r.Id)).AsList();
        }

        /// <summary>
        /// If no card has this id, the card lookup yields nothing and the overload above throws
        /// ArgumentNullException.
        /// </summary>
        public async Task<List<RecipientItemViewModel>> GetAllForCardAsync(int cardId, bool deleted = false, CancellationToken cancellationToken = default)
        {
            var card = await CardService.FirstOrDefaultAsync(cardId, cancellationToken);
            return await GetAllForCardAsync(card, deleted, cancellationToken);
        }

        /// <summary>
        /// Reads from the contact repository instead of the recipient repository. Contacts whose id
        /// is in the list are projected into recipient view models inside the database query.
        /// </summary>
        public async Task<List<RecipientItemViewModel>> GetAllAsync(List<string> contactIds, CancellationToken cancellationToken)
        {
            return await ContactRepository.Where(c => contactIds.Contains(c.Id))
                .ProjectTo<RecipientItemViewModel>(Mapper.ConfigurationProvider, new { lang = LangService.Language() })
                .ToListAsync(cancellationToken);
        }

        /// <summary>
        /// Gets a recipient.
        /// </summary>
        public Task<Recipient> GetAsync(int id)
        {
            return ((IRecipientRepository)Repository).SingleOrDefaultAsync(id);
        }

        /// <summary>
        /// Adds a recipient and save changes in database.
        /// </summary>
        public Task AddAsync(Recipient recipient)
        {
            // LastSend holds local-time ticks from DateTime.Now.
            recipient.LastSend = DateTime.Now.Ticks;
            Repository.Insert(recipient);
            return UnitOfWork.CommitAsync();
        }

        /// <summary>
        /// Adds a recipient collection and save changes in database.
        /// </summary>
        public async Task AddRangeAsync(List<Recipient> recipients)
        {
            // A single timestamp is taken once and shared by every recipient in the batch.
            long now = DateTime.Now.Ticks;
            foreach (var recipient in recipients)
            {
                recipient.LastSend = now;
            }
            await Repository.InsertAllAsync(recipients);
            await UnitOfWork.CommitAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// Updates a recipient and save changes in database.
        /// </summary>
        public Task UpdateAsync(Recipient recipient)
        {
            Repository.Update(recipient);
            return UnitOfWork.CommitAsync();
        }

        /// <summary>
        /// Removes a recipient by id.
        /// </summary>
        /// <param name="id">Database identifier</param>
        public async Task RemoveAsync(int id)
        {
            // This is a hard delete, unlike RemoveRangeAsync, which only sets the Deleted flag.
            await Repository.DeleteAsync(id).ConfigureAwait(false);
            await UnitOfWork.CommitAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// Removes a collection of recipient by id.
        /// </summary>
        /// <param name="ids">Database identifiers</param>
        public async Task RemoveRangeAsync(List<int> ids)
        {
            // Ids with no matching row are ignored. All flagged rows are saved in one commit, and
            // an empty list still commits with no changes.
            var items = await ((IRecipientRepository)Repository).AsQueryable().Where(r => ids.Contains(r.Id)).ToListAsync();
            foreach (var item in items)
            {
                Remove(item);
            }
            await UnitOfWork.CommitAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// Marks a recipient as deleted
        /// </summary>
        /// <param name="recipient">Recipient to remove</param>
        private void Remove(Recipient recipient)
        {
            recipient.Deleted = true;
            Repository.Update(recipient);
        }
    }
}
