/*
 * View-model-side alert callbacks; each receives the AlertViewModel whose action was clicked.
 */
using System;
using Postcard.Mobile.Client.Core.ViewModels.Alert;

namespace Postcard.Mobile.Client.Core.Delegate.Alert
{
    public interface IAlertViewModelDelegate
    {
        void OnActionClick(AlertViewModel viewModel);
        void OnActionTwoClick(AlertViewModel viewModel);
    }
}
