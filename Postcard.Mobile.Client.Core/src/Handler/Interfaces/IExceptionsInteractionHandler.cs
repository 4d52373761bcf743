/*
 * Exception-handling entry point, offered both synchronously and as an awaitable Task.
 */
namespace Postcard.Mobile.Client.Core.Handler.Interfaces
{
    public interface IExceptionsInteractionHandler
    {
        void Handle(Exception exception);
        Task HandleAsync(Exception exception);
    }
}
