/*
 * Links the edit-account view model to a weakly held platform delegate and relays its save,
 * cancel, return address, terms and connectivity events. Setting ViewModel attaches this
 * controller as the view model's delegate and detaches the previous one.
 * UpdateReturnAddressViewModel and OnConsultCGUClicked read the current ViewModel, so one must be
 * set before they run.
 */
using Postcard.Mobile.Client.Sydatia.Core.Delegate;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Account;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.ReturnAddress;
using System;

namespace Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Account
{
    public class EditAccountCrossController : BaseCrossController<EditAccountViewModel>, IEditAccountViewModelDelegate
    {
        #region Public properties
        private System.WeakReference<IEditAccountCrossControllerDelegate> _weakDelegate;

        public IEditAccountCrossControllerDelegate Delegate
        {
            get
            {
                IEditAccountCrossControllerDelegate result = null;
                // TryGetTarget leaves result null once the target is collected, and the
                // null-conditional skips the call when no delegate was ever set.
                _weakDelegate?.TryGetTarget(out result);
                return result;
            }
            set => _weakDelegate = new System.WeakReference<IEditAccountCrossControllerDelegate>(value);
        }
        
        public override EditAccountViewModel ViewModel
        {
            get => base.ViewModel;
            set
            {
                if (ViewModel == value)
                    return;

                if (ViewModel != null)
                    ViewModel.Delegate = null;

                // Null only detaches the old view model; base.ViewModel is left as it was.
                if (value == null)
                    return;

                base.ViewModel = value;
                base.ViewModel.Delegate = this;
            }
        }
        #endregion

        #region Ctor
        public EditAccountCrossController()
        {
        }
        #endregion

        #region Public Methods
        public void UpdateReturnAddressViewModel(ReturnAddressViewModel vm)
        {
            ViewModel.ReturnAddressViewModel = vm;
        }
        public void OnSaveClicked() => Delegate.OnSaved();
        public void OnCancelClicked() => Delegate?.OnCancel();
        public void OnReturnAddressClicked() => Delegate?.OnReturnAddress();
        /// <summary>
        /// The link is read from the view model at click time.
        /// </summary>
        public void OnConsultCGUClicked() => Delegate.OnConsultCGU(ViewModel.LocalizedModel.CguLink);
        public void OnNoInternet() => Delegate.NoInternet();
        #endregion
    }
}
