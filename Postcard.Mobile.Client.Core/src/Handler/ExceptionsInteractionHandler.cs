/*
 * Routes an exception to the ReactiveUI interaction that matches its runtime type and observes the
 * result on the main thread scheduler. Handle starts the interaction without waiting for it, while
 * HandleAsync returns a task that completes once the interaction's observable does. Both go
 * through the same dispatch in HandleExceptionCore.
 */
using Postcard.Mobile.Api.Client.Exceptions;
using Postcard.Mobile.Client.Core.Handler.Interfaces;
using Postcard.Mobile.Client.Core.Interactions.Exceptions;
using Postcard.Mobile.Client.Core.ViewModels.Alert;
using ReactiveUI;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;

namespace Postcard.Mobile.Client.Core.Handler;

public class ExceptionsInteractionHandler : IExceptionsInteractionHandler
{
    /// <summary>
    /// Subscribing starts the interaction, but the call returns at once and ignores the result.
    /// </summary>
    public void Handle(Exception exception)
    {
        HandleExceptionCore(exception)
            .ObserveOn(RxApp.MainThreadScheduler)
            .Subscribe();
    }

    /// <summary>
    /// Awaits the interaction, so callers can wait until the user has dealt with the alert.
    /// </summary>
    public async Task HandleAsync(Exception exception)
    {
        await HandleExceptionCore(exception)
            .ObserveOn(RxApp.MainThreadScheduler)
            .ToTask();
    }

    static IObservable<Unit> HandleExceptionCore(Exception exception)
    {
        // The first matching arm wins, so a derived exception type must be listed above its base
        // type. No-connectivity errors pass a new alert view model instead of the exception.
        // Not-logged-in errors produce an empty observable, so nothing is shown. Any other
        // exception goes to OtherException with only Unit, so its details are not passed on.
        return exception switch
        {
            ObsoleteAppVersionApiException exc => ExceptionInteractions.ObsoleteAppVersion.Handle(exc),
            ServerErrorException exc => ExceptionInteractions.ServerError.Handle(exc),
            UnAuthorizedApiClientException exc => ExceptionInteractions.UnAuthorized.Handle(exc),
            NoNetworkConnectivityException => ExceptionInteractions.NoNetworkConnection.Handle(new AlertNoConnectionViewModel()),
            AccountAlreadyExistException exc => ExceptionInteractions.AccountAlreadyExist.Handle(exc),
            PhotoUploadException exc => ExceptionInteractions.PhotoUpload.Handle(exc),
            VideoUploadException exc => ExceptionInteractions.VideoUpload.Handle(exc),
            ShouldAcceptCGUException exc => ExceptionInteractions.ShouldAcceptCgu.Handle(exc),
            ResendCardNotAvailableException exc => ExceptionInteractions.ResendCardNotAvailable.Handle(exc),
            VideoFileNotFoundException exc => ExceptionInteractions.VideoFileNotFound.Handle(exc),
            ImageGenerationFileSizeException exc => ExceptionInteractions.ImageGenerationFileSize.Handle(exc),
            Api.Client.Exceptions.NotLoggedInException _ => Observable.Empty<Unit>(),
            _ => ExceptionInteractions.OtherException.Handle(Unit.Default)
        };
    }
}
