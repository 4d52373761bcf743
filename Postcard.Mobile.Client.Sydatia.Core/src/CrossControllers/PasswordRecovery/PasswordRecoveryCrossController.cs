/*
 * Drives the password recovery screen: it validates the entered email, checks connectivity, asks
 * the account API to start recovery and reports each outcome to a weakly held delegate. The
 * controller attaches itself as the view model's delegate when a view model is assigned.
 * OnConfirmClickAsync is the entry point; it toggles IsLoading around the network call and turns
 * any exception into a failure callback.
 */
using System.Threading.Tasks;
using Postcard.Mobile.Client.Sydatia.Core.Services;
using Postcard.Mobile.Api.Client;
using Postcard.Mobile.Client.Sydatia.Core.Validators;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using System;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.PasswordRecovery;
using Postcard.Mobile.Client.Sydatia.Core.Delegate;

namespace Postcard.Mobile.Client.Sydatia.Core.CrossControllers.PasswordRecovery
{
    public class PasswordRecoveryCrossController
        : BaseCrossController<PasswordRecoveryViewModel>
        , IPasswordRecoveryViewModelDelegate
    {
        #region Underlying variables

        System.WeakReference<IPasswordRecoveryCrossControllerDelegate> _weakDelegate;

        #endregion Underlying variables

        #region Computed properties

        IPostcardClient Client { get; }
        PasswordRecoveryValidator Validator { get; }
        IConnectivityService ConnectivityService { get; }

        #endregion Computed properties

        #region Constructor

        public PasswordRecoveryCrossController(IPostcardClient client, PasswordRecoveryValidator validator, IConnectivityService connectivityService)
            : base()
        {
            Client = client;
            Validator = validator;
            ConnectivityService = connectivityService;
        }

        #endregion Constructor

        #region Private helpers

        /// <summary>
        /// Returns false without calling the API when the connectivity check fails, passing
        /// OnNoInternetConnection to that check; true means the request finished without throwing.
        /// </summary>
        async Task<bool> PasswordRecoveryAsync()
        {
            if (ConnectivityService.CheckConnectivity(null, OnNoInternetConnection))
            {
                await Client.Account.PasswordRecoveryAsync(ViewModel.Email);
                return true;
            }

            return false;
        }

        #endregion Private helpers

        #region Public Methods

        public IPasswordRecoveryCrossControllerDelegate Delegate
        {
            // The getter is private, so only this class reads the delegate; it is null once the
            // target is collected or before it is set.
            private get
            {
                IPasswordRecoveryCrossControllerDelegate @delegate = null;
                _weakDelegate?.TryGetTarget(out @delegate);
                return @delegate;
            }
            set
            {
                _weakDelegate = new System.WeakReference<IPasswordRecoveryCrossControllerDelegate>(value);
            }
        }

        public async Task OnConfirmClickAsync()
        {
            // Cleared first so an error from an earlier attempt does not survive a successful
            // validation.
            ViewModel.EmailError = null;

            var validationResult = await Validator.ValidateAsync(ViewModel);
            if (!validationResult.IsValid)
            {
                foreach (var error in validationResult.Errors)
                {
                    var propertyName = error.PropertyName;
                    var errorMessage = error.ErrorMessage;

                    // Only errors on the Email property are shown; with several, the last one
                    // wins, and OnInvalidEmail still fires with null if no error was on Email.
                    if (propertyName.Equals("Email"))
                    {
                        ViewModel.EmailError = errorMessage;
                    }
                }

                Delegate.OnInvalidEmail(ViewModel.EmailError);
                return;
            }

            try
            {
                // Set inside the try so the finally block resets it on success, offline return and
                // exception alike.
                ViewModel.IsLoading = true;
                // A false result means no connection, and then no success or failure callback is
                // made here.
                if (await PasswordRecoveryAsync())
                {
                    Delegate.OnRecoverySuccess();
                }
            }
            catch (Exception)
            {
                Delegate.OnRecoveryFailed();
            }
            finally
            {
                ViewModel.IsLoading = false;
            }
        }

        public void OnNoInternetConnection()
        {
            Delegate.OnNoInternet();
        }

        public override PasswordRecoveryViewModel ViewModel
        {
            set
            {
                if (ViewModel == value) return;

                if (ViewModel != null)
                {
                    ViewModel.Delegate = null;
                }

                // Assigning null only detaches the current view model and leaves base.ViewModel as
                // it was.
                if (value == null) return;
                base.ViewModel = value;

                ViewModel.Delegate = this;
            }
            get => base.ViewModel;
        }

        #endregion Public Methods
    }
}
