/*
 * Handles a credits transfer to an email address entered in the view model. A confirm click from
 * the view model clears the email error and starts OnConfirmAsync on the thread pool. That method
 * validates the view model, then either copies email errors back to the view model or calls the
 * account API, logs an analytics event and reports the outcome. Every result reaches the weakly
 * held delegate through the dispatcher helper, which puts the call on the UI thread.
 */
using System;
using Postcard.Mobile.Api.Client;
using System.Threading.Tasks;
using FluentValidation.Results;
using Postcard.Mobile.Client.Core.Delegate;
using Postcard.Mobile.Client.Core.Services;
using Postcard.Mobile.Client.Core.ViewModels.Credits;
using Postcard.Mobile.Client.Core.Services.Interfaces;
using Postcard.Mobile.Client.Core.Validators;
using Postcard.Mobile.Client.Localization;
using System.Threading;

namespace Postcard.Mobile.Client.Core.CrossControllers.Credits
{
    public class CreditsTransferCrossController : BaseCrossController<CreditsTransferViewModel>,
                                                  ICreditsTransferViewModelDelegate
    {
        /// <summary>
        /// Weak so the controller does not extend the lifetime of its delegate; the getter returns
        /// null when it is unset or has been collected.
        /// </summary>
        private WeakReference<ICreditsTransferCrossControllerDelegate> _weakDelegate;

        #region Properties

        private IPostcardClient Client { get; }

        private CreditsTransferValidator Validator { get; }

        private IDispatcherHelper DispatcherHelper { get; }

        private IPostcardAnalyticsEventService PostcardAnalyticsEventService { get; }

        #endregion

        #region Delegate properties

        public ICreditsTransferCrossControllerDelegate Delegate
        {
            get
            {
                ICreditsTransferCrossControllerDelegate result = null;
                _weakDelegate?.TryGetTarget(out result);
                return result;
            }
            set
            {
                _weakDelegate = new WeakReference<ICreditsTransferCrossControllerDelegate>(value);
            }
        }

        #endregion

        #region Overridden Properties

        public override CreditsTransferViewModel ViewModel
        {
            get => base.ViewModel;
            set
            {
                if (base.ViewModel == value)
                {
                    return;
                }

                // The old view model is detached before the new one is attached, so callbacks only
                // arrive from the current one.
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

        #region Constructor

        public CreditsTransferCrossController(IPostcardClient client,
            CreditsTransferValidator validator,
            IDispatcherHelper dispatcherHelper,
            IPostcardAnalyticsEventService mPAnalyticsEventService)
        {
            Client = client;
            Validator = validator;
            DispatcherHelper = dispatcherHelper;
            PostcardAnalyticsEventService = mPAnalyticsEventService;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Sends the current email with CancellationToken.None, so the request cannot be cancelled
        /// from here.
        /// </summary>
        private Task TransferCreditsAsync()
        {
            return Client.Account.CreditsTransferAsync(ViewModel.Email, CancellationToken.None);
        }

        #endregion

        #region Delegates Methods

        public void OnConfirmClick()
        {
            ViewModel.EmailError = null;
            // Task.Run moves validation and the network call off the calling thread; the returned
            // task is not awaited, so OnConfirmClick returns at once.
            Task.Run(OnConfirmAsync);
        }

        #endregion

        #region Private Methods

        private async Task OnConfirmAsync()
        {
            var result = await Validator.ValidateAsync(ViewModel);

            if (result.IsValid == false)
            {
                // Only failures on the Email property are kept; if there are several, each message
                // overwrites the one before and the last one is shown.
                foreach (ValidationFailure error in result.Errors)
                {
                    var property = error.PropertyName;
                    var message = error.ErrorMessage;

                    if (property.Equals(nameof(ViewModel.Email)))
                    {
                        ViewModel.EmailError = message;
                    }
                }
                DispatcherHelper.CheckBeginInvokeOnUI(() => Delegate.OnInvalidEmail(ViewModel.EmailError));
            }
            else
            {
                try
                {
                    // Analytics is logged only after the transfer completes; an exception from
                    // either step skips the success callback and leads to OnTransfertFailed
                    // instead.
                    await TransferCreditsAsync();
                    PostcardAnalyticsEventService.LogTransfertCredit();
                    DispatcherHelper.CheckBeginInvokeOnUI(Delegate.OnTransfertSuccess);
                }
                catch (Exception)
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(Delegate.OnTransfertFailed);
                }
            }
        }

        #endregion
    }
}
