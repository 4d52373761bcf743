/*
 * Runs single sign-on for the app. It checks connectivity, runs the OIDC login through the client
 * authentication service and rejects unverified emails. It then exchanges the stored access token
 * for a login through the login service, checks the cookie store, and syncs contacts and birthday
 * reminders. The controller makes itself the delegate of its view model and of the profile
 * verification service, and forwards their callbacks to its own weakly held delegate on the UI
 * thread. State is shared through PingPreferences (session access token, identifier) and the
 * cookie store, so the token lookup in LoginWithTokenAsync depends on a prior successful
 * authentication having stored a session.
 */
using System;
using System.Linq;
using System.Security.Claims;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using IdentityModel.OidcClient;
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Api.Client;
using Postcard.Mobile.Api.Client.Exceptions;
using Postcard.Mobile.Api.Client.Http.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Delegate;
using Postcard.Mobile.Client.Sydatia.Core.Handler.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.SignIn;
using Postcard.Mobile.Client.Sydatia.Core.Authentication.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Models;
using Postcard.Mobile.Client.Sydatia.Core.Preference.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Services;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Settings.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.SignIn;
using ReactiveUI;

namespace Postcard.Mobile.Client.Sydatia.Core.CrossControllers
{
    public class SingleSignOnCrossController : BaseCrossController<SingleSignOnViewModel>, ISingleSignOnViewModelDelegate, IUserProfileVerificationServiceDelegate
    {
        /// <summary>
        /// Held weakly so this controller does not keep its delegate alive; the getter returns null
        /// if no delegate was set or the target has been collected.
        /// </summary>
        private WeakReference<ISingleSignOnCrossControllerDelegate> _weakDelegate;

        public ISingleSignOnCrossControllerDelegate Delegate
        {
            get
            {
                ISingleSignOnCrossControllerDelegate myDelegate = null;
                _weakDelegate?.TryGetTarget(out myDelegate);
                return myDelegate;
            }
            set => _weakDelegate = new WeakReference<ISingleSignOnCrossControllerDelegate>(value);
        }

        public SingleSignOnCrossController(ISydatiaLoginService loginService,
            SignInLocalizedModel localizedModel,
            ICookieStore cookieStore,
            IConnectivityService connectivityService,
            IPostcardClient client,
            IDeviceInfoProvider deviceInfo,
            IDispatcherHelper dispatcherHelper,
            IPostcardAnalyticsEventService analyticsEventService,
            IClientAuthenticationService clientAuthenticationService,
            IExceptionsInteractionHandler exceptionsHandler,
            IPingPreferences pingPreferences,
            IUserProfileVerificationService userProfileVerificationService,
            IDatabaseConfigurationService databaseConfigurationService,
            IContactSynchronizerService contactSynchronizerService,
            ICrashTrackerService crashes,
            IContactService contactService)
        {
            LoginService = loginService ?? throw new ArgumentNullException(nameof(loginService));
            LocalizedModel = localizedModel ?? throw new ArgumentNullException(nameof(localizedModel));
            CookieStore = cookieStore ?? throw new ArgumentNullException(nameof(cookieStore));
            ConnectivityService = connectivityService ?? throw new ArgumentNullException(nameof(connectivityService));
            Client = client ?? throw new ArgumentNullException(nameof(client));
            DeviceInfo = deviceInfo ?? throw new ArgumentNullException(nameof(deviceInfo));
            DispatcherHelper = dispatcherHelper ?? throw new ArgumentNullException(nameof(dispatcherHelper));
            AnalyticsEventService = analyticsEventService ?? throw new ArgumentNullException(nameof(analyticsEventService));
            ClientAuthenticationService = clientAuthenticationService ?? throw new ArgumentNullException(nameof(clientAuthenticationService));
            ExceptionsHandler = exceptionsHandler ?? throw new ArgumentNullException(nameof(exceptionsHandler));
            PingPreferences = pingPreferences ?? throw new ArgumentNullException(nameof(pingPreferences));
            UserProfileVerificationService = userProfileVerificationService ?? throw new ArgumentNullException(nameof(userProfileVerificationService));
            DatabaseConfigurationService = databaseConfigurationService ?? throw new ArgumentNullException(nameof(databaseConfigurationService));
            ContactSynchronizerService = contactSynchronizerService ?? throw new ArgumentNullException(nameof(contactSynchronizerService));
            Crashes = crashes;
            ContactService = contactService;

            // Registers for verification outcomes, which come back through the OnShouldShowAlert…
            // methods and OnContinue below.
            UserProfileVerificationService.Delegate = this;
            // The command passes ReactiveUI's cancellation token to LoginWithTokenAsync, and its
            // bool result becomes the command's output.
            Login = ReactiveCommand.CreateFromTask<bool>(LoginWithTokenAsync);
        }

        public ReactiveCommand<System.Reactive.Unit, bool> Login { get; }

        private IPingPreferences PingPreferences { get; }
        private ISydatiaLoginService LoginService { get; }
        private SignInLocalizedModel LocalizedModel { get; }
        private ICookieStore CookieStore { get; }
        private IConnectivityService ConnectivityService { get; }
        private IPostcardClient Client { get; }
        private IDeviceInfoProvider DeviceInfo { get; }
        private IDispatcherHelper DispatcherHelper { get; }
        private IPostcardAnalyticsEventService AnalyticsEventService { get; }
        private IClientAuthenticationService ClientAuthenticationService { get; }
        private IExceptionsInteractionHandler ExceptionsHandler { get; }
        private IUserProfileVerificationService UserProfileVerificationService { get; }
        private IDatabaseConfigurationService DatabaseConfigurationService { get; }
        private IContactSynchronizerService ContactSynchronizerService { get; }
        private ICrashTrackerService Crashes { get; }
        private IContactService ContactService { get; }

        public override SingleSignOnViewModel ViewModel
        {
            get => base.ViewModel;
            set
            {
                // Detaches the previous view model before attaching the new one, so callbacks from
                // a replaced model no longer reach this controller; assigning null only detaches
                // and leaves the base value unchanged.
                if (base.ViewModel == value) return;

                if (base.ViewModel != null)
                {
                    base.ViewModel.Delegate = null;
                }

                if (value == null) return;

                base.ViewModel = value;
                ViewModel.Delegate = this;
            }
        }

        /// <summary>
        /// Returns early without throwing on no network, cancelled or failed sign-in, or an
        /// unverified email; only a completed flow reaches the contact sync.
        /// </summary>
        public async Task AuthenticateAsync(CancellationToken cancellationToken)
        {
            // The success callback is null; the failure callback reports a
            // NoNetworkConnectivityException, and a false result stops the flow.
            if (!ConnectivityService.CheckConnectivity(null, () => ExceptionsHandler.Handle(new NoNetworkConnectivityException())))
            {
                return;
            }

            // Captured before signing in so a change of identifier, meaning a different account,
            // can be detected afterwards.
            var oldPingId = PingPreferences.Identifier;

            LoginResult response = await ClientAuthenticationService.AuthenticateAsync(true, cancellationToken).ConfigureAwait(false);

            if (response.IsError)
            {
                // A user cancellation ends silently; any other error is reported as a failed
                // request.
                if (!response.Error.Equals("UserCancel"))
                {
                    ExceptionsHandler.Handle(new RequestFailedException());
                }

                return;
            }

            // A missing email_verified claim counts as verified, but a value that bool.TryParse
            // cannot read, such as "yes", leaves emailVerif false and is treated as unverified.
            var emailClaim = response.User.Claims.FirstOrDefault(c => (c.Type == "email_verified"))?.Value ?? "true";
            bool.TryParse(emailClaim, out var emailVerif);
            var email = response.User.Claims.FirstOrDefault(c => (c.Type == "email"))?.Value ?? string.Empty;

            // The message is formatted with the email claim, or an empty string if that claim is
            // missing, and shown on the UI thread.
            if (!emailVerif)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(
                    () => Delegate?.OnEmailNotVerified(string.Format(LocalizedModel.EmailNotVerifiedMessage, email)));
                return;
            }

            // Called directly rather than through the Login command, so the awaited result is
            // available here.
            var loginSuccess = await LoginWithTokenAsync(cancellationToken);

            if (loginSuccess)
            {
                var newPingId = PingPreferences.Identifier;

                // Example: old identifier "A" and new "B" resets the local database; an empty old
                // identifier (first sign-in) or an unchanged one keeps it.
                if (!string.IsNullOrWhiteSpace(oldPingId) && oldPingId != newPingId)
                {
                    DatabaseConfigurationService.ResetDatabase(false);
                }
            }

            // Reached whether or not the token login succeeded.
            await ContactSynchronizerService.SyncAllAsync(cancellationToken);
            await ContactService.GenerateBirthdayReminderNotificationsAsync(cancellationToken);
        }

        public async Task LogoutAsync(CancellationToken cancellationToken)
        {
            if (!ConnectivityService.CheckConnectivity(null, () => ExceptionsHandler.Handle(new NoNetworkConnectivityException())))
            {
                return;
            }

            await LoginService.LogOutAsync(cancellationToken);
        }

        public void OnShouldShowAlertAcceptCGU()
        {
            // The accept-terms alert is surfaced to the delegate as OnShowGcm.
            DispatcherHelper.CheckBeginInvokeOnUI(() => Delegate?.OnShowGcm());
        }

        public void OnShouldShowAlertNeedUpdateProfile()
        {
            // A needed profile update is forwarded as a plain login success, the same as
            // OnContinue.
            DispatcherHelper.CheckBeginInvokeOnUI(() => Delegate?.OnLoginSuccess());
        }

        public void OnContinue()
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() => Delegate?.OnLoginSuccess());
        }

        /// <summary>
        /// No handling is done here for consulting or refusing the terms.
        /// </summary>
        public void OnConsultCGU(string cguUrl)
        { }

        public void OnRefused()
        { }

        public async Task AcceptCGUAsync()
        {
            await UserProfileVerificationService.AcceptCGUAsync();
        }

        public async Task OnRefuseAsync()
        {
            await UserProfileVerificationService.OnRefuseAsync();
            // When cgu validation refused, we need to sign out for the get cookie AuthenticationRole the next time
            await CookieStore.ClearAsync();
        }

        /// <summary>
        /// Returns true only when a session access token exists, the login service accepts it and a
        /// cookie is then found in the cookie store; every other path returns false.
        /// </summary>
        private async Task<bool> LoginWithTokenAsync(CancellationToken cancellationToken)
        {
            var shouldLogin = false;
            try
            {
                var accessToken = PingPreferences.AuthenticationSession?.AccessToken;
                if (accessToken == null)
                {
                    // Tracks a missing token separately from the user-facing error so the cause
                    // appears in crash reports.
                    Crashes.TrackError(new ArgumentNullException("AccessToken after the sign in to SSO is null. Probably failed to store it."));
                    ExceptionsHandler.Handle(new RequestFailedException());
                    return false;
                }

                shouldLogin = await LoginService.LoginWithTokenAsync(accessToken, cancellationToken);
            }
            catch (PostCookieDecoderException exception)
            {
                Crashes.TrackError(exception);
                ExceptionsHandler.Handle(new RequestFailedException());
                return false;
            }

            // When the login service returns false, nothing further is reported from this method.
            if (shouldLogin)
            {
                var parsingCookieSuccess = await ParseAndStoreCookieAsync();

                if (parsingCookieSuccess)
                {
                    AnalyticsEventService.LogLogin();
                    // The verification outcome arrives through delegate callbacks and does not
                    // affect this method's return value.
                    await UserProfileVerificationService.UserProfileVerificationAsync();
                }
                else
                {
                    ExceptionsHandler.Handle(new RequestFailedException());
                }

                return parsingCookieSuccess;
            }

            return false;
        }

        /// <summary>
        /// Sends the device identifiers and app version to the server; a RequestFailedException is
        /// only tracked and never shown to the user.
        /// </summary>
        private async Task HitServerAsync()
        {
            try
            {
                await Client.Hit.HitServerAsync(new HitServerBindingModel
                {
                    PhoneId = DeviceInfo.PhoneId,
                    NewPhoneId = DeviceInfo.NewPhoneId,
                    Version = DeviceInfo.Version,
                    Platform = DeviceInfo.Plateform,
                    AdvertisingId = DeviceInfo.Idfa
                });
            }
            catch (RequestFailedException exception)
            {
                Crashes.TrackError(exception);
            }
        }

        private Task<PostCookie> SydatiaCookieAsync()
        {
            return CookieStore.RetrieveAsync();
        }

        /// <summary>
        /// Only checks that a cookie can be retrieved from the store; a null cookie is reported as
        /// a failed request and returns false.
        /// </summary>
        private async Task<bool> ParseAndStoreCookieAsync()
        {
            var postCookie = await SydatiaCookieAsync();

            if (postCookie == null)
            {
                ExceptionsHandler.Handle(new RequestFailedException());
                return false;
            }

            try
            {
                // The server hit is started without awaiting it, so true is returned without
                // waiting for the request, and this catch sees only exceptions raised while
                // starting the task.
                Task.Run(HitServerAsync);
            }
            catch (Exception exception)
            {
                Crashes.TrackError(exception);
            }

            return true;
        }
    }
}
