/*
 * An async validate click and a notice that the extra field reached its character limit.
 */
using System.Threading.Tasks;

namespace Postcard.Mobile.Client.Core.Delegate
{
    public interface IReturnAddressViewModelDelegate
    {
        Task OnValidateClick();
        void MaxCharExtraFieldReached();
    }
}
