/*
 * Concrete AuthorizationException for rejected credentials; it adds no state, and its constructors
 * only forward the message and inner exception to the base.
 */
namespace Postcard.Mobile.Api.Client.Exceptions
{
    public class InvalidCredentialsAuthorizationException : AuthorizationException
    {
        public InvalidCredentialsAuthorizationException() { }

        public InvalidCredentialsAuthorizationException(string message) : base(message) { }

        public InvalidCredentialsAuthorizationException(string message, Exception inner) : base(message, inner) { }
    }
}
