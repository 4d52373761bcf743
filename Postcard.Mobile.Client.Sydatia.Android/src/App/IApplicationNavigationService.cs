/*
 * Declares the app's navigation entry points. Each method opens one screen from a given Context,
 * optionally taking a view model or a parameter model that carries state, plus ActivityFlags for
 * the launch. Flags default to none (zero); OpenUpload is the only method whose default differs.
 * The activities here use OpenEditAccount and OpenSendCard.
 */
using Android.Content;
using Postcard.Mobile.Client.Core.ViewModels.Account;
using Postcard.Mobile.Client.Core.ViewModels.Card;
using Postcard.Mobile.Client.Core.ViewModels.Credits;
using Postcard.Mobile.Client.Core.ViewModels.History;
using Postcard.Mobile.Client.Core.ViewModels.PasswordRecovery;
using Postcard.Mobile.Client.Core.ViewModels.Postcard;
using Postcard.Mobile.Client.Core.ViewModels.QRCode;
using Postcard.Mobile.Client.Core.ViewModels.ReturnAddress;
using Postcard.Mobile.Client.Core.ViewModels.Settings;
using Postcard.Mobile.Client.Core.ViewModels.Startup;
using Postcard.Mobile.Client.Core.ViewModels.Upload;
using Sydatia = Postcard.Mobile.Client.Sydatia;
using Postcard.Mobile.Client.Core.ViewModels.Webview;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Contact;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Consents;
using static Postcard.Mobile.Client.Sydatia.Core.ViewModels.SignIn.SingleSignOnViewModel;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.SignIn;
using Postcard.Mobile.Client.Core.ViewModels.SplashInfos;

namespace Postcard.Mobile.Client.Sydatia.Android.App
{
    public interface IApplicationNavigationService
    {
        /// <summary>
        /// OpenConsents is the only method without an ActivityFlags parameter.
        /// </summary>
        void OpenConsents(Context context, ConsentsViewModel viemModel = null);
        void OpenSplash(Context context, SplashInfosViewModel viewModel = null, ActivityFlags activityFlags = default);
        void OpenStartup(Context context, StartUpViewModel viewModel = null, ActivityFlags activityFlags = default);
        void OpenCardChoice(Context context, CardChoiceViewModel viewModel = null, ActivityFlags activityFlags = default);
        void OpenQRCodeScan(Context context, QrCodeScanViewModel viewModel = null, ActivityFlags activityFlags = default);
        /// <summary>
        /// This method takes a raw video URL instead of a view model.
        /// </summary>
        void OpenVideoWebview(Context context, string videoUrl = null, ActivityFlags activityFlags = default);
        /// <summary>
        /// On top of the view model, OpenCredits accepts an optional query parameter.
        /// </summary>
        void OpenCredits(Context context, CreditsViewModel viewModel = null, string queryParameter = null, ActivityFlags activityFlags = default);
        void OpenCreditsTransfer(Context context, CreditsTransferViewModel viewModel = null, ActivityFlags activityFlags = default);
        void OpenHistory(Context context, CardsHistoryViewModel viewModel = null, ActivityFlags activityFlags = default);
        void OpenReadyToSend(Context context, ReadyToSendViewModel viewModel = null, ActivityFlags activityFlags = default);
        void OpenSettings(Context context, SettingsViewModel viewModel = null, ActivityFlags activityFlags = default);
        void OpenSignInWelcome(Context context, SingleSignOnViewModel viewModel = null, ActivityFlags activityFlags = default);
        void OpenAccount(Context context, AccountViewModel viewModel = null, ActivityFlags activityFlags = default);
        void OpenEditAccount(Context context, EditAccountViewModel viewModel = null, ActivityFlags activityFlags = default);
        void OpenReturnAddress(Context context, ReturnAddressViewModel viewModel = null, ActivityFlags activityFlags = default);
        void OpenRecoveryPassword(Context context, PasswordRecoveryViewModel viewModel = null, ActivityFlags activityFlags = default);
        /// <summary>
        /// CardChoiceActivity passes a PostcardCardTypeViewModel here, so that type must convert to
        /// ParametersModel for the call to compile.
        /// </summary>
        void OpenSendCard(Context context, ParametersModel parametersModel = null, ActivityFlags activityFlags = default);
        void OpenWebview(Context context, WebviewViewModel viewModel = null, ActivityFlags activityFlags = default);
        /// <summary>
        /// With SingleTop, if the upload activity is already on top of the task, that instance gets
        /// the intent through OnNewIntent and no new copy is created.
        /// </summary>
        void OpenUpload(Context context, UploadViewModel viewModel = null, ActivityFlags activityFlags = ActivityFlags.SingleTop);
        void OpenEndUpload(Context context, EndUploadViewModel viewModel = null, ActivityFlags activityFlags = default);
        void OpenContactAddress(Context context, CreateOrEditContactViewModel viewModel = null, ActivityFlags activityFlags = default);
    }
}
