/*
 * Concrete AuthorizationException for a bad authorization result; its constructors forward the
 * message and inner exception to the base unchanged.
 */
namespace Postcard.Mobile.Api.Client.Exceptions
{
    public class BadResultAuthorizationException : AuthorizationException
    {
        public BadResultAuthorizationException() { }

        public BadResultAuthorizationException(string message) : base(message) { }

        public BadResultAuthorizationException(string message, Exception inner) : base(message, inner) { }
    }
}
