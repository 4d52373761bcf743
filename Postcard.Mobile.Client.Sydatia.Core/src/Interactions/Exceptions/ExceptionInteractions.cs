/*
 * Declares the app-wide ReactiveUI interactions through which failures are reported to the UI.
 * Each interaction is a static, get-only property created once, so every caller and every
 * registered handler share the same instance. Code that hits an error calls Handle on the matching
 * interaction, and handlers registered elsewhere decide what to show. Most interactions carry the
 * typed exception as input. DisplayExceptionAlert, RedirectToStore and DisplayAlertView instead
 * take a prepared message or view model, so other interactions can pass their work on to them. In
 * ReactiveUI, handling an interaction that has no handler throws UnhandledInteractionException, so
 * registration must run before the first failure is reported.
 */
using System.Reactive;
using Postcard.Mobile.Api.Client.Exceptions;
using Postcard.Mobile.Client.Sydatia.Core.Handler;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Alert;
using ReactiveUI;

namespace Postcard.Mobile.Client.Sydatia.Core.Interactions.Exceptions
{
    public static class ExceptionInteractions
    {
        public static Interaction<InteractionExceptionMessage, Unit> DisplayExceptionAlert { get; } = new Interaction<InteractionExceptionMessage, Unit>();
        public static Interaction<AlertViewModel, Unit> DisplayAlertView { get; } = new Interaction<AlertViewModel, Unit>();
        /// <summary>
        /// Takes only a title and message, so ObsoleteAppVersion can turn its exception into text
        /// before passing it on.
        /// </summary>
        public static Interaction<InteractionExceptionMessage, Unit> RedirectToStore { get; } = new Interaction<InteractionExceptionMessage, Unit>();
        public static Interaction<ObsoleteAppVersionApiException, Unit> ObsoleteAppVersion { get; } = new Interaction<ObsoleteAppVersionApiException, Unit>();
        public static Interaction<ServerErrorException, Unit> ServerError { get; } = new Interaction<ServerErrorException, Unit>();
        public static Interaction<UnAuthorizedApiClientException, Unit> UnAuthorized { get; } = new Interaction<UnAuthorizedApiClientException, Unit>();
        /// <summary>
        /// Unlike its neighbours, this one takes an alert view model as input rather than an
        /// exception.
        /// </summary>
        public static Interaction<AlertNoConnectionViewModel, Unit> NoNetworkConnection { get; } = new Interaction<AlertNoConnectionViewModel, Unit>();
        public static Interaction<AccountAlreadyExistException, Unit> AccountAlreadyExist { get; } = new Interaction<AccountAlreadyExistException, Unit>();
        public static Interaction<PhotoUploadException, Unit> PhotoUpload { get; } = new Interaction<PhotoUploadException, Unit>();
        public static Interaction<VideoUploadException, Unit> VideoUpload { get; } = new Interaction<VideoUploadException, Unit>();
        public static Interaction<ShouldAcceptCGUException, Unit> ShouldAcceptCgu { get; } = new Interaction<ShouldAcceptCGUException, Unit>();
        public static Interaction<ResendCardNotAvailableException, Unit> ResendCardNotAvailable { get; } = new Interaction<ResendCardNotAvailableException, Unit>();
        public static Interaction<VideoFileNotFoundException, Unit> VideoFileNotFound { get; } = new Interaction<VideoFileNotFoundException, Unit>();
        public static Interaction<ImageGenerationFileSizeException, Unit> ImageGenerationFileSize { get; } = new Interaction<ImageGenerationFileSizeException, Unit>();
        /// <summary>
        /// Has no payload, so handlers cannot tell which exception caused it.
        /// </summary>
        public static Interaction<Unit, Unit> OtherException { get; } = new Interaction<Unit, Unit>();
    }
}
