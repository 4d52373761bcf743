/*
 * Receives clicks on an alert's two actions, along with the alert view model that raised them.
 */
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Alert;

namespace Postcard.Mobile.Client.Sydatia.Core.Delegate.Alert
{
    public interface IAlertViewModelDelegate
    {
        void OnActionClick(AlertViewModel viewModel);

        void OnActionTwoClick(AlertViewModel viewModel);
    }
}
