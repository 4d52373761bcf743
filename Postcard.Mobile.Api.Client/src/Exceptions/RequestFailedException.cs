/*
 * Base of the client's request failures, also thrown by EnsureSuccessStatusCode for failure codes
 * that are neither 401 nor 5xx.
 */
namespace Postcard.Mobile.Api.Client.Exceptions
{
    public class RequestFailedException : Exception
    {
        public RequestFailedException() { }

        public RequestFailedException(string message) : base(message) { }

        public RequestFailedException(string message, Exception innerException) : base(message, innerException) { }
    }
}
