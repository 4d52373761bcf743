/*
 * Plain Exception outside the RequestFailedException hierarchy, with no message or data.
 */
namespace Postcard.Mobile.Api.Client.Exceptions
{
    public class ShouldAcceptCGUException : Exception
    {
        public ShouldAcceptCGUException(){}
    }
}
