/*
 * Maps an exception to the shared interaction in ExceptionInteractions that matches its runtime
 * type, then triggers that interaction on the main thread scheduler. Callers choose either the
 * version that returns immediately or the awaitable version.
 */
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using Postcard.Mobile.Api.Client.Exceptions;
using Postcard.Mobile.Client.Sydatia.Core.Handler.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Interactions.Exceptions;
using System;
using System.Threading.Tasks;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Alert;
using ReactiveUI;

namespace Postcard.Mobile.Client.Sydatia.Core.Handler;

public class ExceptionsInteractionHandler : IExceptionsInteractionHandler
{
    /// <summary>
    /// The subscription is not kept, so this method returns before any handler has run to
    /// completion.
    /// </summary>
    public void Handle(Exception exception) => HandleExceptionCore(exception)
        .ObserveOn(RxApp.MainThreadScheduler)
        .Subscribe();

    /// <summary>
    /// The task completes when the interaction's observable completes, so the caller resumes only
    /// after the handler has finished. An error from the interaction surfaces as a faulted task.
    /// </summary>
    public async Task HandleAsync(Exception exception) => await HandleExceptionCore(exception)
        .ObserveOn(RxApp.MainThreadScheduler)
        .ToTask();

    /// <summary>
    /// Switch arms are tested top to bottom and the first match wins, so a subclass must come
    /// before its base type to get its own interaction. NoNetworkConnectivityException passes a new
    /// alert view model instead of the exception. NotLoggedInException completes at once and shows
    /// nothing. Any other type, including null and any unlisted subclass, goes to OtherException
    /// with Unit.
    /// </summary>
    private static IObservable<Unit> HandleExceptionCore(Exception exception)
        => exception switch
        {
            ObsoleteAppVersionApiException obsoleteAppVersionApiException => ExceptionInteractions.ObsoleteAppVersion.Handle(obsoleteAppVersionApiException),
            ServerErrorException serverErrorException => ExceptionInteractions.ServerError.Handle(serverErrorException),
            UnAuthorizedApiClientException unAuthorizedApiClientException => ExceptionInteractions.UnAuthorized.Handle(unAuthorizedApiClientException),
            NoNetworkConnectivityException => ExceptionInteractions.NoNetworkConnection.Handle(new AlertNoConnectionViewModel()),
            AccountAlreadyExistException accountAlreadyExistException => ExceptionInteractions.AccountAlreadyExist.Handle(accountAlreadyExistException),
            PhotoUploadException photoUploadException => ExceptionInteractions.PhotoUpload.Handle(photoUploadException),
            VideoUploadException videoUploadException => ExceptionInteractions.VideoUpload.Handle(videoUploadException),
            ShouldAcceptCGUException shouldAcceptCGUException => ExceptionInteractions.ShouldAcceptCgu.Handle(shouldAcceptCGUException),
            ResendCardNotAvailableException resendCardNotAvailableException => ExceptionInteractions.ResendCardNotAvailable.Handle(resendCardNotAvailableException),
            VideoFileNotFoundException videoFileNotFoundException => ExceptionInteractions.VideoFileNotFound.Handle(videoFileNotFoundException),
            ImageGenerationFileSizeException imageGenerationFileSizeException => ExceptionInteractions.ImageGenerationFileSize.Handle(imageGenerationFileSizeException),
            NotLoggedInException => Observable.Return(Unit.Default),
            _ => ExceptionInteractions.OtherException.Handle(Unit.Default),
        };
}
