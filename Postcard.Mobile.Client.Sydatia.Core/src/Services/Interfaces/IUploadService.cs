/*
 * Declares card uploads for one card or a list, each returning a string asynchronously and
 * accepting cancellation.
 */
using Postcard.Mobile.Data.Entities;

namespace Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces
{
    public interface IUploadService
    {
        Task<string> UploadCardAsync(Card card, CancellationToken cancellationToken = default);
        Task<string> UploadCardsAsync(List<Card> cards, CancellationToken cancellationToken = default);
    }
}
