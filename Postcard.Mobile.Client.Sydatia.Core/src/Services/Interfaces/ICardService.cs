/*
 * Declares card storage on top of IEntityService keyed by int. It covers listing pending and sent
 * cards as CardItemViewModel, counting pending cards, creating an empty card or reusing the last
 * one, and attaching a photo, video, transforms, message, font settings and recipients. It also
 * covers marking cards as ordered, clearing cards, media checks, resend details and photo
 * download. Every method takes an optional cancellation token, and most identify the card by an
 * int id.
 */
using Quaritro.Persistence.Services;
using Postcard.Mobile.Data.Entities;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.History;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Recipients;
using System.Threading;
using System.Threading.Tasks;
using Postcard.Mobile.Client.Sydatia.Core.Models;
using System.Collections.Generic;
using Postcard.Mobile.Data.Entities.Owned;

namespace Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;

public interface ICardService : IEntityService<int, Card>
{
    Task<int> CountAllPendingAsync(CancellationToken cancellationToken = default);
    Task<List<CardItemViewModel>> GetAllPendingAsync(CancellationToken cancellationToken = default);
    Task<List<CardItemViewModel>> GetAllSendedAsync(CancellationToken cancellationToken = default);
    Task<Card> CreateEmptyAsync(CancellationToken cancellationToken = default);
    Task<Card> LastOrCreateAsync(CancellationToken cancellationToken = default);
    /// <summary>
    /// This method, AddVideoToCardAsync and SaveTransformsToCardAsync take the Card entity itself,
    /// while the Set methods below take an int card id.
    /// </summary>
    Task AddPhotoToCardAsync(Photo photo, Card card, CancellationToken cancellationToken = default);
    Task AddVideoToCardAsync(Video video, Card card, CancellationToken cancellationToken = default);
    Task DeleteVideoFromCardAsync(int cardId, CancellationToken cancellationToken = default);
    Task SaveTransformsToCardAsync(string transforms, Card card, CancellationToken cancellationToken = default);
    /// <summary>
    /// Takes an order id and a List&lt;int&gt; of card ids, the same list type that
    /// IUploadCrossControllerDelegate passes card ids in.
    /// </summary>
    Task CardOrderedAsync(int orderId, List<int> cardIds, CancellationToken cancellationToken = default);
    Task ClearLostCardsAsync(CancellationToken cancellationToken = default);
    Task ClearCardAsync(int cardId, CancellationToken cancellationToken = default);
    Task SetMessageAsync(int cardId, string message, CancellationToken cancellationToken = default);
    /// <summary>
    /// Returns a Task despite having no Async suffix, so it must be awaited like the other methods.
    /// </summary>
    Task SetFontSettings(int cardId, FontSettings fontSettings, CancellationToken cancellationToken = default);
    /// <summary>
    /// There are two overloads. This one takes a Video entity, and the next takes the duration and
    /// file name as separate values, matching IPostcardViewModelDelegate.OnVideoChangeAsync.
    /// </summary>
    Task SetVideoAsync(int cardId, string currentVideoPath, Video video, CancellationToken cancellationToken = default);
    Task SetVideoAsync(int cardId, string currentVideoPath, int duration, string fileName, CancellationToken cancellationToken = default);
    Task<string> GetVideoFilePathAsync(int cardId, CancellationToken cancellationToken = default);
    Task SetTransformsAsync(int cardId, string transforms, CancellationToken cancellationToken = default);
    /// <summary>
    /// Takes an IList, so a List&lt;RecipientItemViewModel&gt; such as the one given to
    /// IRecipientListCrossControllerDelegate.OnSetCardRecipients can be passed directly.
    /// </summary>
    Task SetRecipientsAsync(int cardId, IList<RecipientItemViewModel> recipientItemViewModels, CancellationToken cancellationToken = default);
    Task<string> GetCardFolderAsync(int cardId, CancellationToken cancellationToken = default);
    Task<bool> HasPhotoAsync(int cardId, CancellationToken cancellationToken = default);
    Task<bool> HasVideoAsync(int cardId, CancellationToken cancellationToken = default);
    Task<bool> HasMediaAsync(int cardId, CancellationToken cancellationToken = default);
    /// <summary>
    /// Keyed by orderId rather than card id. It returns Task&lt;CardDetails&gt; although its name
    /// has no Async suffix.
    /// </summary>
    Task<CardDetails> GetResendCardDetails(int orderId, CancellationToken cancellationToken = default);
    Task<string> DownloadPhotoForCardAsync(int cardId, string photoUrl, CancellationToken cancellationToken = default);
}
