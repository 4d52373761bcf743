/*
 * Abstract base for authorization failures, itself a RequestFailedException, so one handler can
 * catch all its subtypes together.
 */
namespace Postcard.Mobile.Api.Client.Exceptions
{
    public abstract class AuthorizationException : RequestFailedException
    {
        public AuthorizationException() { }

        public AuthorizationException(string message) : base(message) { }

        public AuthorizationException(string message, Exception inner) : base(message, inner) { }
    }
}
