/*
 * Card actions by id, by a list of ids to send several, or by order id to resend; only delete is
 * asynchronous.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Postcard.Mobile.Client.Core.Delegate
{
    public interface IHistoryViewModelDelegate
    {
        void OnEditCardClick(int id);
        void OnSendCardClick(int id);
        void OnSendCardsClick(List<int> id);
        void OnReSendCardClick(int orderId);
        Task OnDeleteCardClickAsync(int id);
        void OnCancelClick();
    }
}
