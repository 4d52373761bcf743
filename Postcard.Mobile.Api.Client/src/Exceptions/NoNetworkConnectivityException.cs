/*
 * Thrown by NoNetworkConnectivityHandler, so a caller that catches RequestFailedException catches
 * it too.
 */
namespace Postcard.Mobile.Api.Client.Exceptions
{
    public class NoNetworkConnectivityException : RequestFailedException
    {
        public NoNetworkConnectivityException() { }

        public NoNetworkConnectivityException(string message, Exception innerException) : base(message, innerException) { }
    }
}
