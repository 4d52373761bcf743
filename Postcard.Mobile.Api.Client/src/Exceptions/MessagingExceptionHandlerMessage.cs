/*
 * An AuthorizationException subtype, so handlers catching AuthorizationException or
 * RequestFailedException also catch it; its constructors only forward to the base.
 */
namespace Postcard.Mobile.Api.Client.Exceptions
{
    public class MessagingExceptionHandlerMessage : AuthorizationException
    {
        public MessagingExceptionHandlerMessage() : base() { }

        public MessagingExceptionHandlerMessage(string message) : base(message) { }

        public MessagingExceptionHandlerMessage(string message, Exception innerException) : base(message, innerException) { }
    }
}
