/*
 * Asks the implementer to buy credits asynchronously using a query string.
 */
using System.Threading.Tasks;

namespace Postcard.Mobile.Client.Core.Delegate
{
    public interface ICreditsViewModelDelegate
    {
        Task OnBuyCreditsAsync(string queryParams);
    }
}
