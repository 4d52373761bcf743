/*
 * Uploads one card or a list of cards asynchronously; both return a string and accept an optional
 * cancellation token.
 */
using Postcard.Mobile.Client.Core.Settings.Interfaces;
using Postcard.Mobile.Data.Entities;

namespace Postcard.Mobile.Client.Core.Services.Interfaces
{
    public interface IUploadService
    {
        Task<string> UploadCardAsync(Card card, CancellationToken cancellationToken = default);
        Task<string> UploadCardsAsync(List<Card> cards, CancellationToken cancellationToken = default);
    }
}
