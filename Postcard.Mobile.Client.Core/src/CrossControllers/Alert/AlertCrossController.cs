/*
 * Connects an alert view model to a weakly held controller delegate. Setting ViewModel makes this
 * controller the view model's delegate, and the view model's two action callbacks are passed on as
 * ActionClicked and ActionTwoClicked. The non-generic subclass fixes the view model type to
 * AlertViewModel.
 */
using Postcard.Mobile.Client.Core.Delegate;
using Postcard.Mobile.Client.Core.Delegate.Alert;
using Postcard.Mobile.Client.Core.Services;
using Postcard.Mobile.Client.Core.ViewModels.Alert;
using Postcard.Mobile.Client.Core.Services.Interfaces;
using System;

namespace Postcard.Mobile.Client.Core.CrossControllers.Alert
{
    public class AlertCrossController<TAlertViewModel> : BaseCrossController<TAlertViewModel>,
        IAlertViewModelDelegate
        where TAlertViewModel : AlertViewModel
    {
        /// <summary>
        /// Held weakly so the controller does not keep its delegate alive; once the target is
        /// collected, Delegate reads as null.
        /// </summary>
        private WeakReference<IAlertCrossControllerDelegate> _weakDelegate;

        #region Delegates properties

        public IAlertCrossControllerDelegate Delegate
        {
            get
            {
                IAlertCrossControllerDelegate result = null;
                _weakDelegate?.TryGetTarget(out result);
                return result;
            }
            set
            {
                _weakDelegate = new WeakReference<IAlertCrossControllerDelegate>(value);
            }
        }

        #endregion

        #region Overridden Properties

        public override TAlertViewModel ViewModel
        {
            get => base.ViewModel;
            // Detaches the previous view model before attaching the new one, so only the current
            // view model calls back into this controller; assigning the same instance again does
            // nothing.
            set
            {
                if (base.ViewModel == value)
                {
                    return;
                }

                if (base.ViewModel != null)
                {
                    base.ViewModel.Delegate = null;
                }

                if (value == null)
                {
                    return;
                }

                base.ViewModel = value;
                base.ViewModel.Delegate = this;
            }
        }
        #endregion

        /// <summary>
        /// The viewModel argument is not used; with no live delegate the click is dropped.
        /// </summary>
        public void OnActionClick(AlertViewModel viewModel)
        {
            Delegate?.ActionClicked();
        }

        public void OnActionTwoClick(AlertViewModel viewModel)
        {
            Delegate?.ActionTwoClicked();
        }
    }

    public class AlertCrossController : AlertCrossController<AlertViewModel>
    {
    }
}
