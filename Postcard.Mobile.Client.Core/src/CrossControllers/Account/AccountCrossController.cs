/*
 * Two controllers sit between the account view models and the platform screens: each makes itself
 * its view model's delegate, receives its UI events and forwards them to a platform delegate. The
 * platform delegate is held weakly, so the controller does not keep a screen alive, and once that
 * screen is collected Delegate returns null. Setting ViewModel detaches the previous model before
 * attaching the new one, so only the current model reports to the controller.
 */
using System;
using Postcard.Mobile.Client.Core.Delegate;
using Postcard.Mobile.Client.Core.Delegate.ReturnAddress;
using Postcard.Mobile.Client.Core.Services;
using Postcard.Mobile.Client.Core.ViewModels.Account;
using Postcard.Mobile.Client.Core.Services.Interfaces;
using Postcard.Mobile.Client.Core.ViewModels.ReturnAddress;

namespace Postcard.Mobile.Client.Core.CrossControllers.Account
{
    public class AccountCrossController : BaseCrossController<AccountViewModel>, IAccountViewModelDelegate
    {
        /// <summary>
        /// Stays null until the Delegate setter first runs.
        /// </summary>
        private WeakReference<IAccountCrossControllerDelegate> _weakDelegate;

        #region Delegates properties

        public IAccountCrossControllerDelegate Delegate
        {
            get
            {
                IAccountCrossControllerDelegate result = null;
                // TryGetTarget leaves result null when the target was collected, and the ?. covers
                // a reference that was never set, so both cases give null.
                _weakDelegate?.TryGetTarget(out result);
                return result;
            }
            set
            {
                // Setting null still creates a reference, one that never yields a target.
                _weakDelegate = new WeakReference<IAccountCrossControllerDelegate>(value);
            }
        }

        #endregion

        public override AccountViewModel ViewModel
        {
            get => base.ViewModel;
            set
            {
                // Assigning the same model again returns early and keeps its delegate link.
                if (base.ViewModel == value)
                {
                    return;
                }

                if (base.ViewModel != null)
                {
                    // Clears the old model's link first, so it stops calling this controller.
                    base.ViewModel.Delegate = null;
                }

                // A null value only stores null and assigns no delegate.
                if (value == null)
                {
                    base.ViewModel = null;
                    return;
                }

                base.ViewModel = value;
                base.ViewModel.Delegate = this;
            }
        }

        public void OnTransferCreditClick()
        {
            // The ?. drops the event when the platform delegate is gone.
            Delegate?.TransferCredit();
        }

        public void OnEditClicked()
        {
            Delegate?.OnEdit();
        }

        public void OnCancelClicked()
        {
            Delegate?.OnCancel();
        }

        public void OnNoInternet()
        {
            Delegate.NoInternet();
        }
    }

    public class EditAccountCrossController : BaseCrossController<EditAccountViewModel>, IEditAccountViewModelDelegate
    {
        /// <summary>
        /// Held weakly for the same reason as in AccountCrossController.
        /// </summary>
        private WeakReference<IEditAccountCrossControllerDelegate> _weakDelegate;

        #region Delegates properties

        public IEditAccountCrossControllerDelegate Delegate
        {
            get
            {
                IEditAccountCrossControllerDelegate result = null;
                _weakDelegate?.TryGetTarget(out result);
                return result;
            }
            set
            {
                _weakDelegate = new WeakReference<IEditAccountCrossControllerDelegate>(value);
            }
        }

        #endregion

        /// <summary>
        /// Follows the same swap rules as AccountCrossController.ViewModel.
        /// </summary>
        public override EditAccountViewModel ViewModel
        {
            get => base.ViewModel;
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
                    base.ViewModel = null;
                    return;
                }

                base.ViewModel = value;
                base.ViewModel.Delegate = this;
            }
        }

        public void UpdateReturnAddressViewModel(ReturnAddressViewModel vm)
        {
            // Replaces the nested return-address model on the current view model, so ViewModel
            // must already be set.
            ViewModel.ReturnAddressViewModel = vm;
        }

        public void OnSaveClicked()
        {
            Delegate.OnSaved();
        }

        public void OnCancelClicked()
        {
            Delegate?.OnCancel();
        }

        public void OnReturnAddressClicked()
        {
            // The ?. drops the event when the platform delegate is gone.
            Delegate?.OnReturnAddress();
        }

        public void OnConsultCGUClicked()
        {
            // Hands the platform delegate the CGU link taken from the view model's localized
            // model.
            Delegate.OnConsultCGU(ViewModel.LocalizedModel.CguLink);
        }

        public void OnNoInternet()
        {
            Delegate.NoInternet();
        }
    }
}
