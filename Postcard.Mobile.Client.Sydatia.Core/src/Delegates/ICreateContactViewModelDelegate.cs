/*
 * Actions that the contact form view model hands off: save, save without address validation,
 * cancel, and reaching the extra-field limit.
 */
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Contact;
using System.Threading.Tasks;

namespace Postcard.Mobile.Client.Sydatia.Core.Delegates;

public interface ICreateContactViewModelDelegate
{
    void MaxCharExtraFieldReached();

    void OnSaveCancelledClick();

    Task OnSaveClickAsync();

    Task OnSaveSkippingAddressValidationClickAsync();
}
