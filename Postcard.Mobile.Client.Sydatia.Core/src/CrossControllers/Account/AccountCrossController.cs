/*
 * Connects the account view model to a weakly held platform delegate and forwards the view model's
 * button callbacks to it. Setting ViewModel detaches the previous view model and makes this
 * controller the new one's delegate.
 */
using Postcard.Mobile.Client.Sydatia.Core.Delegate;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Account;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.ReturnAddress;
using System;

namespace Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Account
{
    public class AccountCrossController : BaseCrossController<AccountViewModel>, IAccountViewModelDelegate
    {
        #region Public properties
        private System.WeakReference<IAccountCrossControllerDelegate> _weakDelegate;

        public IAccountCrossControllerDelegate Delegate
        {
            get
            {
                IAccountCrossControllerDelegate result = null;
                // Before any delegate is set the field is null, and after the target is collected
                // TryGetTarget leaves result null, so callers get null in both cases.
                _weakDelegate?.TryGetTarget(out result);
                return result;
            }
            set => _weakDelegate = new System.WeakReference<IAccountCrossControllerDelegate>(value);
        }

        public override AccountViewModel ViewModel
        {
            get => base.ViewModel;
            set
            {
                if (ViewModel == value)
                    return;

                if (ViewModel != null)
                    ViewModel.Delegate = null;

                // A null value only detaches the old view model; base.ViewModel keeps pointing at
                // it.
                if (value == null)
                    return;

                base.ViewModel = value;
                base.ViewModel.Delegate = this;
            }
        }
        #endregion

        #region Ctor
        public AccountCrossController()
        {
        }
        #endregion

        #region Public Methods
        public void OnTransferCreditClick() => Delegate?.TransferCredit();
        public void OnEditClicked() => Delegate?.OnEdit();
        public void OnCancelClicked() => Delegate?.OnCancel();
        public void OnNoInternet() => Delegate.NoInternet();
        #endregion
    }
}
