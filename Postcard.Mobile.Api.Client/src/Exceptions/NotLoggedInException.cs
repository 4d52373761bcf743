/*
 * Request failure whose Message is overridden with fixed text, so no constructor message is ever
 * shown.
 */
using Postcard.Mobile.Api.Client.Http;

namespace Postcard.Mobile.Api.Client.Exceptions
{
    public class NotLoggedInException : RequestFailedException
    {
        public override string Message => "Oops ! Your are not logged in !";

        public NotLoggedInException(){}
    }
}
