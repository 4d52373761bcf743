/*
 * Concrete AuthorizationException for an API client the server rejects; its three constructors
 * only pass the message and inner exception to the base.
 */
namespace Postcard.Mobile.Api.Client.Exceptions
{
    public class UnAuthorizedApiClientException : AuthorizationException
    {
        public UnAuthorizedApiClientException() { }

        public UnAuthorizedApiClientException(string message) : base(message) { }

        public UnAuthorizedApiClientException(string message, Exception innerException) : base(message, innerException) { }
    }
}
