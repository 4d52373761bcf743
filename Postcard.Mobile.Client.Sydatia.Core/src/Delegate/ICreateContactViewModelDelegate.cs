/*
 * Contact form actions: save, save while skipping address validation, cancel, and the extra field
 * length limit.
 */
using System.Threading.Tasks;

namespace Postcard.Mobile.Client.Sydatia.Core.Delegate
{
    public interface ICreateContactViewModelDelegate
    {
        void MaxCharExtraFieldReached();

        void OnSaveCancelledClick();

        Task OnSaveClickAsync();

        Task OnSaveSkippingAddressValidationClickAsync();
    }
}
