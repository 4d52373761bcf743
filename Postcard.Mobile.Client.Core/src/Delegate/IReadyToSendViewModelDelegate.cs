/*
 * Sends given card ids for a view model and asynchronously loads all cards ready to send as item
 * view models.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Postcard.Mobile.Client.Core.ViewModels.History;

namespace Postcard.Mobile.Client.Core.Delegate
{
    public interface IReadyToSendViewModelDelegate
    {
        void OnSendCards(ReadyToSendViewModel viewModel, List<int> ids);
        Task<List<CardItemViewModel>> GetAllCardsReadyToSendAsync();
    }
}
