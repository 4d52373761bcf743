/*
 * Request failure whose Message is overridden with fixed server-error text instead of being taken
 * from a constructor.
 */
using Postcard.Mobile.Api.Client.Http;

namespace Postcard.Mobile.Api.Client.Exceptions
{
    public class ServerErrorException : RequestFailedException
    {
        public override string Message => "Internal server error. Please try later.";


        public ServerErrorException(){}
    }
}
