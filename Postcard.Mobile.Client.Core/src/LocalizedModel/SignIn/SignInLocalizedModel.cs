/*
 * Holds the sign-in error texts for missing fields, wrong credentials and an unverified email,
 * plus a generic request failure text taken from the exception keys.
 */
namespace Postcard.Mobile.Client.Core.LocalizedModel.SignIn
{
    public class SignInLocalizedModel
    {
        public string ErrorMandatoryFields => L.signin_error_mandatory_fields;

        public string ErrorWrongCredentials => L.signin_error_wrong_credentials;

        public string EmailNotVerifiedMessage => L.signin_user_email_not_verified_message;

        public string RequestFailMessage => L.exception_request_fail;
    }
}
