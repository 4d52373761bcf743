/*
 * Return address form actions: asynchronous validation and the extra field limit.
 */
using System.Threading.Tasks;

namespace Postcard.Mobile.Client.Sydatia.Core.Delegate
{
    public interface IReturnAddressViewModelDelegate
    {
        Task OnValidateClick();

        void MaxCharExtraFieldReached();
    }
}
