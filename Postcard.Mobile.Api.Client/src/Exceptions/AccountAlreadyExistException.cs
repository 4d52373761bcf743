/*
 * A RequestFailedException subtype for an account that already exists; its three constructors pass
 * the message and inner exception straight to the base.
 */
namespace Postcard.Mobile.Api.Client.Exceptions
{
    public class AccountAlreadyExistException : RequestFailedException
    {
        public AccountAlreadyExistException() : base() { }

        public AccountAlreadyExistException(string message) : base(message) { }

        public AccountAlreadyExistException(string message, Exception innerException) : base(message, innerException) { }
    }
}
