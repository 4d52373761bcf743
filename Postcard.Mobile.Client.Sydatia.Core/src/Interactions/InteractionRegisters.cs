/*
 * Wires each exception interaction to a default alert when the app starts. The obsolete-version
 * case builds its message from the exception, inserting the required version. The other cases are
 * each bound to an alert view model fixed at registration. RegisterDefaultInteractions must run
 * before those interactions are first handled.
 */
using Postcard.Mobile.Api.Client.Exceptions;
using Postcard.Mobile.Client.Sydatia.Core.Extensions.Interactions;
using Postcard.Mobile.Client.Sydatia.Core.Handler;
using Postcard.Mobile.Client.Sydatia.Core.Interactions.Exceptions;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Alert;
using System.Reactive;

namespace Postcard.Mobile.Client.Sydatia.Core.Interactions
{
    public abstract class InteractionRegisters
    {
        public static void RegisterDefaultInteractions()
        {
            // The lambda runs per exception, so the version shown is always the one carried by
            // that exception.
            ExceptionInteractions.ObsoleteAppVersion.DelegateToRedirectToStore(exception =>
            {
                var requiredVersion = exception.RequiredVersion;

                // string.Format puts requiredVersion where the body text has {0}; a body with a
                // malformed placeholder makes Format throw here.
                return new InteractionExceptionMessage
                {
                    Title = L.exception_obsolete_app_version_title,
                    Message = string.Format(L.exception_obsolete_app_version_body, requiredVersion),
                };
            });

            // Each view model is built once, when this method runs, not per exception, and its
            // message text is read from L at that moment.
            ExceptionInteractions.ServerError.DelegateToDisplayAlertViewModel(new AlertErrorViewModel(L.exception_server_error));
            ExceptionInteractions.NoNetworkConnection.DelegateToDisplayAlertViewModel(new AlertNoConnectionViewModel());
            ExceptionInteractions.UnAuthorized.DelegateToDisplayAlertViewModel(new AlertErrorViewModel(L.exception_unauthorized));
            ExceptionInteractions.AccountAlreadyExist.DelegateToDisplayAlertViewModel(new AlertErrorViewModel(L.exception_account_already_exist));
            ExceptionInteractions.PhotoUpload.DelegateToDisplayAlertViewModel(new AlertErrorViewModel(L.exception_photo_upload_error));
            // Video upload failures reuse the photo upload message, as do the two registrations at
            // the end of this list.
            ExceptionInteractions.VideoUpload.DelegateToDisplayAlertViewModel(new AlertErrorViewModel(L.exception_photo_upload_error));
            ExceptionInteractions.ShouldAcceptCgu.DelegateToDisplayAlertViewModel(new AlertErrorViewModel(L.account_alert_cgu_updated));
            ExceptionInteractions.ResendCardNotAvailable.DelegateToDisplayAlertViewModel(new AlertErrorViewModel(L.exception_resend_card_not_available));
            ExceptionInteractions.VideoFileNotFound.DelegateToDisplayAlertViewModel(new AlertErrorViewModel(L.exception_photo_upload_error));
            ExceptionInteractions.ImageGenerationFileSize.DelegateToDisplayAlertViewModel(new AlertErrorViewModel(L.exception_photo_upload_error));
            // Anything without a dedicated interaction falls back to the generic request failure
            // message.
            ExceptionInteractions.OtherException.DelegateToDisplayAlertViewModel(new AlertErrorViewModel(L.exception_request_fail));
        }
    }
}
