/*
 * Handles a credits transfer form. When the view model reports a confirm click, the email error is
 * cleared, and a background task validates the email and calls the account API to transfer credits
 * to that address. On success it logs an analytics event. Success, failure or an invalid email is
 * then reported to a weakly held delegate on the UI thread. Assigning ViewModel moves the view
 * model's delegate registration to this controller.
 */
using FluentValidation;
using FluentValidation.Results;
using Postcard.Mobile.Api.Client;
using Postcard.Mobile.Client.Sydatia.Core.Delegate;
using Postcard.Mobile.Client.Sydatia.Core.Services;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Credits;
using Postcard.Mobile.Client.Sydatia.Core.Validators;

namespace Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Credits;

public class CreditsTransferCrossController : BaseCrossController<CreditsTransferViewModel>, ICreditsTransferViewModelDelegate
{
    private WeakReference<ICreditsTransferCrossControllerDelegate> _weakDelegate;

    private IPostcardClient Client { get; }
    private CreditsTransferValidator Validator { get; }
    private IDispatcherHelper DispatcherHelper { get; }
    private IPostcardAnalyticsEventService PostcardAnalyticsEventService { get; }
    
    public ICreditsTransferCrossControllerDelegate Delegate
    {
        get
        {
            ICreditsTransferCrossControllerDelegate @delegate = null;
            _weakDelegate?.TryGetTarget(out @delegate);
            return @delegate;
        }
        set => _weakDelegate = new(value);
    }
    
    public override CreditsTransferViewModel ViewModel
    {
        get => base.ViewModel;
        set
        {
            if (this.ViewModel == value)
            {
                return;
            }

            if (this.ViewModel != null)
            {
                this.ViewModel.Delegate = null;
            }

            if (value == null)
            {
                // A null value returns before base.ViewModel is assigned, so the old, now detached
                // model is still returned by the getter.
                return;
            }

            base.ViewModel = value;
            this.ViewModel.Delegate = this;
        }
    }

    public CreditsTransferCrossController(
        IPostcardClient client, 
        CreditsTransferValidator validator, 
        IDispatcherHelper dispatcherHelper,
        IPostcardAnalyticsEventService mPAnalyticsEventService)
    {
        this.Client = client;
        this.Validator = validator;
        DispatcherHelper = dispatcherHelper;
        PostcardAnalyticsEventService = mPAnalyticsEventService;
    }

    private Task TransferCreditsAsync()
    {
        return this.Client.Account.CreditsTransferAsync(ViewModel.Email);
    }
    
    #region ICreditsTransferViewModelDelegate

    public void OnConfirmClick()
    {
        ViewModel.EmailError = null;

        // The work runs off the calling thread and is not awaited, so the click handler returns at
        // once; results reach the delegate only through the dispatcher.
        Task.Run(OnConfirmAsync);
    }

    private async Task OnConfirmAsync()
    {
        var result = await Validator.ValidateAsync(ViewModel);
        
        if (!result.IsValid)
        {
            foreach (var error in result.Errors)
            {
                var propertyName = error.PropertyName;
                var notificationText = error.ErrorMessage;
                
                // Only Email errors are recorded; with several, the last one wins, and that value
                // is what the delegate receives.
                if (propertyName.Equals("Email"))
                {
                    ViewModel.EmailError = notificationText;
                }
            }
            
            DispatcherHelper.CheckBeginInvokeOnUI(() => { this.Delegate.OnInvalidEmail(ViewModel.EmailError); });
            return;
        }

        // Analytics are logged only after the transfer call completes. Any exception from the
        // transfer, or from the lines after it, goes to the failure callback.
        try 
        {
            await TransferCreditsAsync();

            PostcardAnalyticsEventService.LogTransfertCredit();

            // Delegate is read when this line runs, not when the dispatched call executes, so it
            // must still be alive here.
            DispatcherHelper.CheckBeginInvokeOnUI(this.Delegate.OnTransfertSuccess);
        }
        catch (Exception)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(this.Delegate.OnTransfertFailed);
        }
    }
    #endregion
}
