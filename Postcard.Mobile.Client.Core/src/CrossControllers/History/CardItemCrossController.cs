/*
 * Resolves thumbnail file paths for history cards by passing a card Id to the card folder service.
 */
using System.Threading;
using System.Threading.Tasks;
using Postcard.Mobile.Client.Core.Services.Interfaces;
using Postcard.Mobile.Client.Core.ViewModels.History;

namespace Postcard.Mobile.Client.Core.CrossControllers.History
{
    public class CardItemCrossController : BaseCrossController<CardItemViewModel>
    {
        ICardFolderService CardFolder { get; }

        public CardItemCrossController(ICardFolderService cardFolder)
            : base()
        {
            CardFolder = cardFolder;
        }

        /// <summary>
        /// Uses the Id of the currently assigned view model, so a view model must be set first.
        /// </summary>
        public Task<string> GetThumbnailFilePathAsync(CancellationToken cancellationToken = default)
            => CardFolder.GetThumbnailFilePathForCardAsync(ViewModel.Id, cancellationToken);

        /// <summary>
        /// Looks up any given card instead of the bound one.
        /// </summary>
        public Task<string> GetThumbnailFilePathAsync(CardItemViewModel card, CancellationToken cancellationToken = default)
            => CardFolder.GetThumbnailFilePathForCardAsync(card.Id, cancellationToken);
    }
}
