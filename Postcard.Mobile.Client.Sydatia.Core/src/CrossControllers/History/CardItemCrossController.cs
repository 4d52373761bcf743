/*
 * CardItemCrossController resolves the thumbnail file path for a card through the card folder
 * service, keyed by the card's Id. The work and the cancellation token pass straight to the
 * service.
 */
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.History;
using System.Threading.Tasks;
using System.Threading;

namespace Postcard.Mobile.Client.Sydatia.Core.CrossControllers.History
{
	public class CardItemCrossController : BaseCrossController<CardItemViewModel>
	{
		ICardFolderService CardFolderService { get; }

		public CardItemCrossController(ICardFolderService cardFolder)
		{
			CardFolderService = cardFolder;
		}

		/// <summary>
		/// Uses the Id of the bound ViewModel, so ViewModel must be set before calling.
		/// </summary>
		public Task<string> GetThumbnailFilePathAsync(CancellationToken cancellationToken = default)
        {
			return CardFolderService.GetThumbnailFilePathForCardAsync(ViewModel.Id, cancellationToken);
        }

		/// <summary>
		/// Uses the Id of the card passed in instead of the bound view model.
		/// </summary>
		public Task<string> GetThumbnailFilePathAsync(CardItemViewModel card, CancellationToken cancellationToken = default)
        {
			return CardFolderService.GetThumbnailFilePathForCardAsync(card.Id, cancellationToken);
        }
	}
}
