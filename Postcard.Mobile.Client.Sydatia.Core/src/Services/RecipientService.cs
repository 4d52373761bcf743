/*
 * Reads and writes recipients through the recipient repository, and each public write commits
 * through the unit of work. Reads project to RecipientItemViewModel and pass the current language
 * from the language service. The card-based reads then keep only recipients referenced by the
 * card's addresses. Adds stamp LastSend with the current local time in ticks. RemoveRangeAsync
 * flags recipients as Deleted, while RemoveAsync calls the repository delete.
 */
using AutoMapper;
using DynamicData.Kernel;
using Microsoft.EntityFrameworkCore;
using Postcard.Mobile.Api.Client;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Recipients;
using Postcard.Mobile.Data.Entities;
using Postcard.Mobile.Data.Repositories.Interfaces;
using Quaritro.Persistence.Services;
using Quaritro.Persistence.UnitOfWorks;

namespace Postcard.Mobile.Client.Sydatia.Core.Services;

public class RecipientService : EntityService<int, Recipient, IRecipientRepository>, IRecipientService
{
    public RecipientService(IUnitOfWork unitOfWork, IRecipientRepository repository, IMapper mapper, ILangProviderService langService, ICardService cardService, IContactRepository contactRepository) :
        base(unitOfWork, repository, mapper)
    {
        LangService = langService ?? throw new ArgumentNullException(nameof(langService));
        CardService = cardService ?? throw new ArgumentNullException(nameof(cardService));
        ContactRepository = contactRepository ?? throw new ArgumentNullException(nameof(contactRepository));
    }

    private ILangProviderService LangService { get; }
    private ICardService CardService { get; }
    private IContactRepository ContactRepository { get; }

    public Task<List<RecipientItemViewModel>> GetAllAsync(bool deleted = false, CancellationToken cancellationToken = default) =>
        Repository.GetAllAsync<RecipientItemViewModel>(deleted, new { lng = LangService.Language() }, cancellationToken);

    public async Task<List<RecipientItemViewModel>> GetAllForCardAsync(Card card, bool deleted = false,
        CancellationToken cancellationToken = default)
    {
        if (card is null) throw new ArgumentNullException(nameof(card));

        var recipients = await Repository.GetAllAsync<RecipientItemViewModel>(deleted, new { lng = LangService.Language() }, cancellationToken);

        // The card's recipient ids are collected once, and every recipient loaded above is tested
        // against them. For example, addresses pointing to ids 4, 4 and 9 keep the recipients 4
        // and 9, each once.
        var cardAddressIds = card.CardAddresses.Select(ca => ca.RecipientId).AsList();

        return recipients.Where(r => cardAddressIds.Contains(r.Id))
            .AsList();
    }

    public async Task<List<RecipientItemViewModel>> GetAllForCardAsync(int cardId, bool deleted = false,
        CancellationToken cancellationToken = default)
    {
        // If the lookup yields null, the overload below throws ArgumentNullException for the card.
        var card = await CardService.FirstOrDefaultAsync(cardId, cancellationToken);
        return await GetAllForCardAsync(card, deleted, cancellationToken);
    }

    public async Task<List<RecipientItemViewModel>> GetLastSendRecipientsAsync(CancellationToken cancellationToken, int count = 5)
    {
        var recipientViewModels = await Repository.GetAllAsync<RecipientItemViewModel>(deleted: false, new { lng = LangService.Language() }, cancellationToken: cancellationToken);

        // A LastSend of 0 means never stamped and is excluded. The rest go newest first,
        // duplicates are dropped by the view model's equality, and at most count remain. For
        // example, LastSend values 30, 0, 10 and 20 with count 2 give 30 and 20.
        var recipients = recipientViewModels.Where(c => c.LastSend > 0)
            .OrderByDescending(c => c.LastSend)
            .Distinct()
            .Take(count)
            .AsList();

        return recipients;
    }


    public Task<Recipient> GetAsync(int id) =>
        Repository.SingleOrDefaultAsync(id);

    public Task AddAsync(Recipient recipient)
    {
        // Local-time ticks, which GetLastSendRecipientsAsync sorts on.
        recipient.LastSend = DateTime.Now.Ticks;

        Repository.Insert(recipient);
        return UnitOfWork.CommitAsync();
    }

    public async Task AddRangeAsync(List<Recipient> recipients)
    {
        // One timestamp is shared by the whole batch, so these recipients tie in
        // GetLastSendRecipientsAsync and keep the order the repository returns them in.
        var lastSendTicks = DateTime.Now.Ticks;
        foreach (var recipient in recipients)
        {
            recipient.LastSend = lastSendTicks;
        }

        await Repository.InsertAllAsync(recipients);
        await UnitOfWork.CommitAsync();
    }

    public Task UpdateAsync(Recipient recipient)
    {
        Repository.Update(recipient);
        return UnitOfWork.CommitAsync();
    }

    public async Task RemoveAsync(int id)
    {
        // Goes through the repository delete, unlike RemoveRangeAsync, which only sets the Deleted
        // flag.
        await Repository.DeleteAsync(id);
        await UnitOfWork.CommitAsync();
    }

    public async Task RemoveRangeAsync(List<int> ids)
    {
        // Only ids that match a row are loaded, so unknown ids are ignored, and an empty list
        // commits nothing new.
        var recipients = await Repository.Where(r => ids.Contains(r.Id))
                    .ToListAsync();
        foreach (var recipient in recipients)
        {
            Remove(recipient);
        }

        await UnitOfWork.CommitAsync();
    }

    /// <summary>
    /// Marks the recipient as deleted without removing the row. The change is persisted only when
    /// the caller commits.
    /// </summary>
    private void Remove(Recipient recipient)
    {
        recipient.Deleted = true;
        Repository.Update(recipient);
    }
}
