/*
 * Plain Exception outside the RequestFailedException hierarchy, carrying no message or data.
 */
namespace Postcard.Mobile.Api.Client.Exceptions
{
    public class ResendCardNotAvailableException : Exception
    {
        public ResendCardNotAvailableException() { }
    }
}
