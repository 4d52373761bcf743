/*
 * Maps request, authorization, server, account, photo upload and resend failures to user-facing
 * messages, each read from L when the property is read.
 */
using System;
namespace Postcard.Mobile.Client.Core.LocalizedModel.Exception
{
    public class ExceptionLocalizedModel
    {
        public string RequestFailMessage => L.exception_request_fail;
        public string UnauthorizedMessage => L.exception_unauthorized;
        public string ServerErrorMessage => L.exception_server_error;
        public string AccountAlreadyExist => L.exception_account_already_exist;
        public string UploadPhotoErrorMessage => L.exception_photo_upload_error;
        public string ResendCardNotAvailableException => L.exception_resend_card_not_available;
        /// <summary>
        /// Reads an account-prefixed key rather than an exception key, so this message follows
        /// edits to the account text.
        /// </summary>
        public string CguUpdatedAlertMessage => L.account_alert_cgu_updated;
    }
}
