/*
 * Concrete AuthorizationException for authorization failures with no more specific type; its
 * constructors forward to the base unchanged.
 */
namespace Postcard.Mobile.Api.Client.Exceptions
{
    public class UnhandledAuthorizationException : AuthorizationException
    {
        public UnhandledAuthorizationException() { }

        public UnhandledAuthorizationException(string message) : base(message) { }

        public UnhandledAuthorizationException(string message, Exception inner) : base(message, inner) { }
    }
}
