/*
 * Coordinates the postcard editor screen: it moves card data between a card data source, the view
 * model, a photo editor view and a platform delegate, and sends user actions back to the data
 * source and card service. When the data source reports a new card, the card's fields and
 * deserialized photo transforms are loaded into the view model and editor on the UI thread, and
 * CardInitialized fires once. When the editor's transforms change, they are serialized into the
 * view model's TransformsState. The delegate and the editor view are held only weakly. Initialize
 * must pick a view model before any handler that reads ViewModel runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reactive;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using FluentValidation.Results;
using Quaritro.Xamarin.Localize.Extensions.CrossPlatform;
using Quaritro.Xamarin.PhotoEditor;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Image;
using Quaritro.Xamarin.PhotoEditor.Visitor;
using Postcard.Mobile.Client.Core.Analytics;
using Postcard.Mobile.Client.Core.Analytics.Templating;
using Postcard.Mobile.Client.Core.CrossControllers.Alert;
using Postcard.Mobile.Client.Core.Delegate.Analytics;
using Postcard.Mobile.Client.Core.Delegate.ImageFilter;
using Postcard.Mobile.Client.Core.Delegate.Overlay;
using Postcard.Mobile.Client.Core.Delegate.Postcard;
using Postcard.Mobile.Client.Core.Delegate.Stickers;
using Postcard.Mobile.Client.Core.Delegate.Text;
using Postcard.Mobile.Api.Client.Exceptions;
using Postcard.Mobile.Client.Core.Exceptions;
using Postcard.Mobile.Client.Core.Handler.Interfaces;
using Postcard.Mobile.Client.Core.Helpers;
using Postcard.Mobile.Client.Core.Models;
using Postcard.Mobile.Client.Core.Serialization;
using Postcard.Mobile.Client.Core.Services;
using Postcard.Mobile.Client.Core.Services.Interfaces;
using Postcard.Mobile.Client.Core.Services.Sampler;
using Postcard.Mobile.Client.Core.ViewModels.Alert;
using Postcard.Mobile.Client.Core.ViewModels.BottomNavigation;
using Postcard.Mobile.Client.Core.ViewModels.CreateAccount;
using Postcard.Mobile.Client.Core.ViewModels.Postcard;
using Postcard.Mobile.Client.Core.ViewModels.Recipients;
using Postcard.Mobile.Client.Core.ViewModels.ShopAddress;
using AsyncAwaitBestPractices;
using Microsoft.Maui.ApplicationModel;
using Newtonsoft.Json;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace Postcard.Mobile.Client.Core.CrossControllers.Postcard
{
    /// <summary>
    /// Setting ViewModel registers this controller as the view model's delegate, so view-model
    /// commands reach the On... methods below.
    /// </summary>
    public class PostcardCrossController : BaseCrossController<PostcardViewModel, ParametersModel>,
        IPostcardViewModelDelegate
    {
        private ICardDataSource _cardDataSource;
        /// <summary>
        /// The serializer is built on first use with its default constructor; the same instance
        /// then turns transform lists into strings and back.
        /// </summary>
        private readonly Lazy<JsonTransformSerializer> _transformSerializer = new Lazy<JsonTransformSerializer>();
        /// <summary>
        /// Optional callback that the platform layer supplies; OnRotatePicture passes it the view
        /// and the 90-degree step before changing the crop-rotate angle.
        /// </summary>
        private Action<IPhotoEditorView, int> _updatePhotoEditorViewDegrees;
        /// <summary>
        /// AsyncSubject: subscribers get the single Unit only once OnCompleted is called, and later
        /// subscribers still receive it; any OnNext after completion is ignored.
        /// </summary>
        private readonly ISubject<Unit> _cardInitialized = new AsyncSubject<Unit>();

        /// <summary>
        /// Starts with no target, so Delegate reads null until a delegate is set, and it reads null
        /// again once the target has been collected.
        /// </summary>
        private readonly WeakReference<IPostcardCrossControllerDelegate> _weakDelegate
            = new WeakReference<IPostcardCrossControllerDelegate>(default);

        /// <summary>
        /// Weak so the controller does not keep the platform editor view alive; the getter yields
        /// null until it is set and after collection.
        /// </summary>
        private WeakReference<IPhotoEditorView> _weakPhotoEditorView = new WeakReference<IPhotoEditorView>(default);

        public PostcardCrossController(IDispatcherHelper dispatcherHelper,
            ICardService cardService,
            IAppConfigurationService appConfigurationService,
            ICardDataSource cardDataSource,
            IExceptionsInteractionHandler exceptionsHandler,
            IPostcardAnalyticsEventService mPAnalyticsEventService,
            IAlertTriggerService alertTriggerService,
            ICrashTrackerService crashes)
        {
            DispatcherHelper = dispatcherHelper;
            CardService = cardService;
            AppConfigurationService = appConfigurationService;
            // Assigned through the property setter rather than the field, so the CardChanged
            // subscription is made here.
            CardDataSource = cardDataSource;
            ExceptionsHandler = exceptionsHandler;
            AlertTriggerService = alertTriggerService;
            Crashes = crashes;
            PostcardAnalyticsEventService = mPAnalyticsEventService;
        }

        public IPostcardCrossControllerDelegate Delegate
        {
            private get
            {
                IPostcardCrossControllerDelegate controllerDelegate = null;
                // TryGetTarget leaves controllerDelegate null when the target is gone, which is
                // what callers using Delegate?. rely on.
                _weakDelegate?.TryGetTarget(out controllerDelegate);
                return controllerDelegate;
            }
            set => _weakDelegate.SetTarget(value);
        }

        [JsonIgnore]
        public IPhotoEditorView PhotoEditorView
        {
            get
            {
                IPhotoEditorView result = null;
                _weakPhotoEditorView?.TryGetTarget(out result);
                return result;
            }
            // Order matters: the old view's four event handlers are removed before the new target
            // is stored, so a replaced view no longer triggers UpdateTransforms. The view model is
            // told about the change even when the new value is null.
            set
            {
                IPhotoEditorView oldValue = null;
                _weakPhotoEditorView?.TryGetTarget(out oldValue);
                ClearPhotoEditorView(oldValue);
                _weakPhotoEditorView.SetTarget(value);
                ViewModel.PhotoEditorViewChanged(value);
                if (value == null) return;
                // Push, pop, image-source and transform changes all funnel into UpdateTransforms,
                // which re-serializes the full transform list.
                value.TransformPushed += OnTransformChanged;
                value.TransformPopped += OnTransformChanged;
                value.ImageSourceChanged += OnTransformChanged;
                value.TransformChanged += OnTransformChanged;
            }
        }

        private void ClearPhotoEditorView(IPhotoEditorView photoEditorView)
        {
            if (photoEditorView == null) return;
            photoEditorView.TransformPushed -= OnTransformChanged;
            photoEditorView.TransformPopped -= OnTransformChanged;
            photoEditorView.ImageSourceChanged -= OnTransformChanged;
            photoEditorView.TransformChanged -= OnTransformChanged;
        }

        private void OnTransformChanged(object sender, EventArgs e)
        {
            UpdateTransforms();
        }

        private IDispatcherHelper DispatcherHelper { get; }
        private ICardService CardService { get; }

        private IExceptionsInteractionHandler ExceptionsHandler { get; }

        private IAlertTriggerService AlertTriggerService { get; }

        private IAppConfigurationService AppConfigurationService { get; }
        
        private ICrashTrackerService Crashes { get; }

        private IPostcardAnalyticsEventService PostcardAnalyticsEventService { get; }

        public Action<IPhotoEditorView, int> UpdatePhotoEditorViewDegrees
        {
            get => _updatePhotoEditorViewDegrees;
            set => _updatePhotoEditorViewDegrees = value;
        }
        
        public CancellationTokenSource CancellationTokenSource { get; set; }
        
        /// <summary>
        /// Without a CancellationTokenSource, every data-source call gets CancellationToken.None
        /// and cannot be cancelled.
        /// </summary>
        public CancellationToken GetCancellationToken() => CancellationTokenSource?.Token ?? CancellationToken.None;

        private JsonTransformSerializer TransformSerializer => _transformSerializer.Value;

        public IObservable<Unit> CardInitialized => _cardInitialized;

        public ICardDataSource CardDataSource
        {
            get => _cardDataSource;
            // ReSharper disable once PropertyCanBeMadeInitOnly.Local
            private set
            {
                // Unsubscribes from the old source before switching, so that a replaced source, or
                // one cleared by RemoveCardAsync, stops pushing card changes into this view model.
                if (_cardDataSource != null) _cardDataSource.CardChanged -= CardDataSourceOnCardChanged;
                _cardDataSource = value;
                if (value != null) _cardDataSource.CardChanged += CardDataSourceOnCardChanged;
            }
        }

        public override PostcardViewModel ViewModel
        {
            get => base.ViewModel;
            set
            {
                // Assigning the same instance is a no-op, which avoids detaching and reattaching
                // the delegate.
                if (base.ViewModel == value) return;
                if (base.ViewModel != null) base.ViewModel.Delegate = null;
                // A null value detaches the delegate from the current view model but does not
                // clear base.ViewModel, which keeps the old instance.
                if (value == null) return;
                base.ViewModel = value;
                value.Delegate = this;
            }
        }

        private void CardDataSourceOnCardChanged(object sender, CardChangedEventArgs e)
        {
            // The event may be raised off the UI thread, so all view model and editor updates are
            // marshalled to the UI thread.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                ViewModel.CardId = e.NewCard.Id;
                ViewModel.Message = e.NewCard.Message;
                ViewModel.Recipients = e.Recipients;
                ViewModel.HasVideo = e.NewCard.Video is not null;
                ViewModel.FontSettings = e.NewCard.FontSettings;
                string transformState = e.NewCard.Photo?.Transforms;
                if (!string.IsNullOrEmpty(transformState))
                {
                    // OfType keeps only viewable transforms, silently dropping any other
                    // deserialized transform types.
                    IEnumerable<IViewableTransform> viewableTransforms = TransformSerializer
                        .Deserialize(transformState)
                        .OfType<IViewableTransform>();
                    if (PhotoEditorView != null)
                    {
                        // Pops until PopTransform returns null, emptying the editor so the saved
                        // transforms are not stacked on top of existing ones.
                        while (PhotoEditorView.PopTransform() != null)
                        {
                        }

                        foreach (IViewableTransform viewableTransform in viewableTransforms)
                        {
                            // Layout transforms are pushed with isEditing true, so they become the
                            // transform being edited; every other transform is pushed as
                            // non-editing.
                            if (viewableTransform is LayoutTransform)
                                PhotoEditorView.PushTransform(viewableTransform, true);
                            else
                                PhotoEditorView.PushTransform(viewableTransform, false);
                        }
                    }
                }

                // Fires and completes CardInitialized even when the card has no saved transforms
                // or no editor view is attached.
                _cardInitialized.OnNext(Unit.Default);
                _cardInitialized.OnCompleted();
            });
            // Runs on the raising thread right after the UI block is scheduled, not inside it, so
            // it reads whatever HasRecipient holds at that moment.
            if (ViewModel.HasRecipient) PostcardAnalyticsEventService.LogCardReadyToSend();
        }

        public void StartNavigation()
        {
            ViewModel.StartNavigation();
        }

        public Task OnSendCardClickAsync()
            => SendCardAsync();

        private async Task SendCardAsync()
        {
            // Combines the data source's validation with a picture check: the card is accepted
            // only if the validation result is valid and no collected editor view lacks an image.
            var validationResult = await CardDataSource.CardCanBeSend();
            var enumerableVisitor = new EnumerablePhotoEditorViewVisitor();
            PhotoEditorView.Accept(enumerableVisitor);
            // True when none of the views after the first one collected has a null ImageSource.
            // For example, with three collected views where the second has no image, this is false
            // and the no-picture alert is shown.
            var noEditorViewIsEmpty = !enumerableVisitor.PhotoEditorViews
                .Skip(1)
                .ToList()
                .Exists(ev => ev.ImageSource is null);
            if (validationResult.IsValid && noEditorViewIsEmpty)
            {
                Delegate.OnCardValidate();
            }
            else
            {
                if (!noEditorViewIsEmpty)
                {
                    Delegate.OnCardIncomplet(new AlertNoPictureViewModel());
                }

                // Both alerts can be raised: the picture alert above, and then one more alert
                // chosen from the first validation error.
                if (!validationResult.Errors.Any()) return;
                // Only the first error's PropertyName is used: CardAddresses leads to the
                // no-recipient alert, and any other property leads to the no-picture alert.
                var errorCode = validationResult.Errors.Take(1).FirstOrDefault()!.PropertyName;
                if (errorCode.Equals(nameof(Data.Entities.Card.CardAddresses)))
                {
                    Delegate.OnCardIncomplet(new AlertNoRecipientViewModel());
                }
                else
                {
                    Delegate.OnCardIncomplet(new AlertNoPictureViewModel());
                }
            }
        }

        public Task OnChangeMessageAsync(string message)
        {
            PostcardAnalyticsEventService.LogAddCardText();
            return CardDataSource.SetMessageAsync(message, GetCancellationToken());
        }

        public Task OnChangeFontSettingsAsync(Data.Entities.Owned.FontSettings fontSettings)
        {
            return CardDataSource.SetFontSettingsAsync(fontSettings, GetCancellationToken());
        }

        public Task OnChangeRecipientsAsync(List<RecipientItemViewModel> recipients)
        {
            return CardDataSource.SetRecipientsAsync(recipients, GetCancellationToken());
        }

        public void OnResetTransforms(IPhotoEditorView photoEditorView)
        {
            // Empties the editor's transform stack, then pushes a fresh crop-rotate transform as
            // the one being edited, which returns the picture to an unrotated, uncropped state.
            while (photoEditorView.PopTransform() != null)
            {
            }

            var cropRotate = new CropRotateTransform();
            photoEditorView.PushTransform(cropRotate, true);
        }

        public void OnChangePicture(IPhotoEditorView photoEditorView)
        {
            UpdateTransforms();
        }
        
        public void OnTransformsChange(string transformsState)
        {
            // Saved without awaiting; SafeFireAndForget is given no exception handler and does not
            // resume on the captured context, so failures never reach the caller.
            var @task = this.CardDataSource.SetTransformAsync(transformsState, GetCancellationToken());
            Action<Exception> exceptionHandler = null;
            bool continueOnCapturedContext = false;
            @task.SafeFireAndForget(ref exceptionHandler, ref continueOnCapturedContext);
        }

        public Task OnVideoChangeAsync(int durationInSeconds, string path, string fileNameWithExtension)
        {
            PostcardAnalyticsEventService.LogVideoPicked();
            return CardDataSource.SetVideoAsync(
                durationInSeconds,
                path,
                fileNameWithExtension,
                GetCancellationToken());
        }

        public List<Layout> GetLayouts()
        {
            // Returns the configuration service's list as is, without copying it.
            var layouts = AppConfigurationService.AvailableLayouts;
            return layouts;
        }

        public async Task OnPlayVideoCommandClickAsync()
        {
            // The video path is resolved for the data source's current card id and handed to the
            // delegate to play.
            string videoPath = await CardService.GetVideoFilePathAsync(this.CardDataSource.CardId, GetCancellationToken());
            this.Delegate.OnPlayVideoAtPath(videoPath);
        }

        public void OnNextStepClick()
        {
            ViewModel.Next();
        }

        public void OnPreviousStepClick()
        {
            ViewModel.Previous();
        }

        public void OnMessageClick()
        {
            Delegate?.MessageClick();
        }

        public void OnRecipientsClick()
        {
            Delegate?.RecipientsClick();
        }

        public void OnWantAddOrEditVideoClick()
        {
            // Moves the step navigation to the child position that the view model maps to the
            // Video step.
            int index = ViewModel.GetChildPositionForStep(Step.Video);
            ViewModel.SetCurrentPosition(index);
        }

        public async Task OnDeleteVideoClickAsync()
        {
            try
            {
                // HasVideo is cleared only after the delete succeeds; a failure is reported to the
                // crash tracker and swallowed, leaving HasVideo unchanged.
                await this.CardDataSource.DeleteVideoAsync(GetCancellationToken());
                ViewModel.HasVideo = false;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        public void OnChangeLayout(Layout layout)
        {
            // A null layout changes nothing, logs nothing and sends no analytics event.
            if (layout == null)
                return;
            // Each editor view of the chosen layout becomes one item rectangle built from its
            // Left, Top, Right and Bottom edges.
            var transform = new LayoutTransform(layout: new LayoutModel()
            {
                ItemLayoutModels = layout.EditorViews
                    .Select(e =>
                        new ItemLayoutModel(new RectModel(e.Left, e.Top, e.Right, e.Bottom)))
                    .ToList()
            });
            // Pops once for each transform present when the loop starts, then pushes the new
            // layout as the transform being edited.
            foreach (var viewableTransform in this.PhotoEditorView.Transforms)
            {
                this.PhotoEditorView.PopTransform();
            }

            this.PhotoEditorView.PushTransform(transform, true);
            UpdateTransforms();
            PostcardAnalyticsEventService.LogTemplateChoose(layout.Name);
        }

        private void UpdateTransforms()
        {
            // Serializes the editor's full transform list into the view model's TransformsState;
            // an empty list leaves the previous state untouched.
            var transforms = this.PhotoEditorView.Transforms.ToList();
            if (transforms.Count == 0)
            {
                // Do nothing if we have no card yet.
            }
            else
            {
                string transformsState = TransformSerializer.Serialize(transforms);
                ViewModel.TransformsState = transformsState;
            }
        }

        public void OnRotatePicture(IPhotoEditorView photoEditorView)
        {
            if(photoEditorView == null)
                return;
            // Only the first crop-rotate transform is rotated; with none present, neither the
            // callback nor the angle changes.
            var cropRotateTransform = photoEditorView.Transforms.OfType<CropRotateTransform>().FirstOrDefault();
            if (cropRotateTransform == null)
                return;
            this.UpdatePhotoEditorViewDegrees?.Invoke(photoEditorView, 90);
            // Adds a quarter turn and wraps at 360: 270 becomes 360 % 360 = 0, and 90 becomes 180.
            cropRotateTransform.Rotate.Degrees = (cropRotateTransform.Rotate.Degrees + 90) % 360;
        }

        public void OnFilterClick(IPhotoEditorView photoEditorView)
        {
            Delegate?.FilterClick(photoEditorView);
        }

        public void OnApplyFilter(IPhotoEditorView photoEditorView, ImageFilterTransform imageFilterTransform)
        {
            // Passing the type explicitly lets a null filter still find and remove the existing
            // filter transform without adding a new one.
            ApplyCustomizationTransformToPhotoEditorView(photoEditorView, imageFilterTransform, typeof(ImageFilterTransform));
            PostcardAnalyticsEventService.LogCustomization(MPAnalyticsEvents.Value.CustomizationFilter);
        }

        public void OnStickersClick()
        {
            Delegate?.StickersClick();
        }

        public void OnApplyStickers(DrawImageTransform drawImageTransform)
        {
            // A null sticker transform means removal: the first DrawImageTransform found, if any,
            // is removed. Otherwise the new one replaces any sticker of the same type. The
            // analytics event is logged in both cases.
            if (drawImageTransform == null)
            {
                var viewableTransform = PhotoEditorView.Transforms.ToList()
                    .FirstOrDefault(t => t is DrawImageTransform);
                if (viewableTransform != null)
                {
                    PhotoEditorView.RemoveTransform(viewableTransform);
                }
            }
            else
            {
                ApplyCustomizationTransform(drawImageTransform);
            }

            PostcardAnalyticsEventService.LogCustomization(MPAnalyticsEvents.Value.CustomizationStickers);
        }

        public void OnTextClick()
        {
            Delegate?.TextClick();
        }

        public void OnApplyText(DrawTextTransform drawTextTransform)
        {
            // A null text transform removes the first DrawTextTransform found; otherwise the new
            // one replaces the existing transform of the same runtime type.
            if (drawTextTransform == null)
            {
                var viewableTransform = PhotoEditorView.Transforms.ToList()
                    .FirstOrDefault(t => t is DrawTextTransform);
                if (viewableTransform != null)
                {
                    PhotoEditorView.RemoveTransform(viewableTransform);
                }
            }
            else
            {
                ApplyCustomizationTransform(drawTextTransform);
            }

            PostcardAnalyticsEventService.LogCustomization(MPAnalyticsEvents.Value.CustomizationText);
        }

        public void OnOverlayClick()
        {
            Delegate.OverlayClick();
        }

        public void OnApplyOverlay(IViewableTransform drawImageOvelayTransform)
        {
            if (drawImageOvelayTransform == null)
            {
                // Removal matches either overlay type, so a null argument clears whichever kind of
                // overlay was applied first.
                var viewableTransform = PhotoEditorView.Transforms.ToList()
                    .FirstOrDefault(t => t is DrawImageOvelayTransform || t is ImageOverlayTransform);
                if (viewableTransform != null)
                {
                    PhotoEditorView.RemoveTransform(viewableTransform);
                }
            }
            else
            {
                ApplyCustomizationTransform(drawImageOvelayTransform);
            }

            PostcardAnalyticsEventService.LogCustomization(MPAnalyticsEvents.Value.CustomizationOverlay);
        }

        private void ApplyCustomizationTransform(IViewableTransform transformToAdd)
        {
            // Matches on exact runtime type, so at most one transform of each concrete type is
            // kept; subclasses are not treated as the same type.
            var transformOfSameType = PhotoEditorView.Transforms.ToList()
                .FirstOrDefault(t => t.GetType() == transformToAdd.GetType());
            if (transformOfSameType != null)
            {
                PhotoEditorView.RemoveTransform(transformOfSameType);
            }

            // The customization is pushed as non-editing, and editing then returns to the first
            // layout transform, or to null if the editor has none.
            PhotoEditorView.PushTransform(transformToAdd, false);
            var layoutTransform = PhotoEditorView.Transforms.FirstOrDefault(t => t is LayoutTransform);
            PhotoEditorView.EditingTransform = layoutTransform;
        }

        private static void ApplyCustomizationTransformToPhotoEditorView<TViewableTransfrom>(
            IPhotoEditorView photoEditorView,
            TViewableTransfrom transformToAdd = null, 
            Type type = null)
            where TViewableTransfrom : class, IViewableTransform
        {
            var transforms = photoEditorView.Transforms.ToList();
            // The type to replace comes from the explicit argument, or else from the transform;
            // with both null a plain Exception is thrown.
            var typeOfTransform = type ?? transformToAdd?.GetType() ?? throw new Exception();
            var transformOfSametype = transforms.FirstOrDefault(t => t.GetType() == typeOfTransform);
            if (transformOfSametype != null)
            {
                photoEditorView.RemoveTransform(transformOfSametype);
            }
            
            // With a null transformToAdd this method only removes; editing then moves to the first
            // layout transform, or to the first crop-rotate transform when there is no layout.
            if (transformToAdd != null)
            {
                photoEditorView.PushTransform(transformToAdd, false);

                var transformToEdit = photoEditorView.Transforms.FirstOrDefault(t => t is LayoutTransform) ??
                                      photoEditorView.Transforms.FirstOrDefault(t => t is CropRotateTransform);
                photoEditorView.EditingTransform = transformToEdit;
            }
        }
        
        /// <summary>
        /// async void: exceptions from HasMediaAsync or the delegate calls are not returned to any
        /// caller.
        /// </summary>
        public async void OnBackClick()
        {
            // A card with media leads to a prompt asking whether to keep it; an empty card is
            // deleted in the background while navigation goes back at once.
            bool mediaExist = await CardService.HasMediaAsync(this.CardDataSource.CardId);
            if (mediaExist)
            {
                // We want the user to decide if they want to save the template or not.
                DispatcherHelper.CheckBeginInvokeOnUI(this.Delegate.OnBackWithAskAlertForSavingCard);
            }
            else
            {
                // Do not wait for empty card to be removed
                var @task = this.RemoveCardAsync();
                Action<Exception> exceptionHandler = null;
                bool continueOnCapturedContext = false;
                @task.SafeFireAndForget(ref exceptionHandler, ref continueOnCapturedContext);
                DispatcherHelper.CheckBeginInvokeOnUI(this.Delegate.OnBack);
            }
        }

        public Task OnResendEventAsync()
        {
            // Only a view model opened for resending carries an OrderId; without one there is
            // nothing to resend.
            if (ViewModel.OrderId != null)
            {
                return this.ResendCardAsync(ViewModel.OrderId.Value, this.GetCancellationToken());
            }

            return Task.CompletedTask;
        }

        public Task RemoveCardAsync()
        {
            // The id is captured before the data source is cleared; clearing it also unsubscribes
            // CardChanged, so no further card updates reach the view model.
            var cardId = this.CardDataSource.CardId;
            this.CardDataSource = null;
            return CardService.ClearCardAsync(cardId, GetCancellationToken());
        }

        public void OnProposeToAddVideo()
        {
            // The proposal alert needs both the trigger service's approval and a card that has no
            // video yet.
            if (AlertTriggerService.ShouldShowAlertProposingToAddVideo() && !ViewModel.HasVideo)
            {
                Delegate.OnProposeToAddVideo(new AlertProposeToAddVideoViewModel());
            }
        }

        public void OnAddVideoClick()
        {
            // With a video already attached the delegate offers edit or remove; otherwise
            // navigation jumps to the first child of the Video step.
            if (ViewModel.HasVideo)
            {
                this.Delegate.OnShowEditOrRemoveAlertVideo();
            }
            else
            {
                ViewModel.SetChild(Step.Video, 0);
            }
        }

        public Task InitializeCardAsync(int? cardId, CancellationToken cancellationToken = default)
        {
            // The token passed in by the caller is used here, not the one from
            // CancellationTokenSource.
            return this.CardDataSource.InitializeCardAsync(cardId, cancellationToken);
        }

        public async Task ResendCardAsync(int orderId, CancellationToken cancellationToken)
        {
            // Two catch levels: the inner one handles request failures while downloading the photo
            // or loading its image, and the outer one handles a resend that is unavailable or a
            // failure while fetching details. Both report the error and trigger the back command.
            try
            {
                var cardDetails = await CardService.GetResendCardDetails(orderId, cancellationToken);
                try
                {
                    var photoPath = await CardService.DownloadPhotoForCardAsync(
                        (int)ViewModel.CardId!,
                        cardDetails.PhotoUrl,
                        cancellationToken);
                    IImageSource imageSource = await this.Delegate.GetImageSourceFromPathAsync(photoPath, cancellationToken);
                    // The editor is rebuilt on the UI thread; the finally block below can clear
                    // IsLoadingResend before this block runs.
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        //  Inject layout parameters (message and fontSettings)
                        var childViewModel = ViewModel.Children.FirstOrDefault();
                        ViewModel.Message = cardDetails.Message;
                        ViewModel.FontSettings = cardDetails.FontSettings;
                        // Clears the first child's transforms, then pops the controller's editor
                        // view once for each transform it currently holds, so the resent layout
                        // starts from an empty stack.
                        childViewModel.PhotoEditorView.Transforms = Enumerable.Empty<IViewableTransform>();
                        foreach (IViewableTransform _ in this.PhotoEditorView.Transforms)
                        {
                            this.PhotoEditorView.PopTransform();
                        }
                        // Inject front picture with layout
                        childViewModel.PhotoEditorView.PushTransform(
                            new LayoutTransform(new[]
                            {
                                new ImageOverlayTransform(
                                    imageSource,
                                    new RectangleF(
                                        x: 0.0f,
                                        y: 0.0f,
                                        width: 1.0f,
                                        height: 1.0f),
                                    new IViewableTransform[] { new CropRotateTransform() })
                            }),
                            isEditing: true);
                        UpdateTransforms();
                        // After the editor is rebuilt, navigation jumps straight to the
                        // Customization step.
                        this.ViewModel.SetChild(Step.Customization, 0);
                    });
                }
                catch (RequestFailedException requestFailedException)
                {
                    await this.ExceptionsHandler.HandleAsync(requestFailedException);
                    this.ViewModel.BackClickCommand.Execute().Subscribe();
                }
            }
            catch (Exception ex) when (ex is ResendCardNotAvailableException or RequestFailedException)
            {
                await this.ExceptionsHandler.HandleAsync(ex);
                this.ViewModel.BackClickCommand.Execute().Subscribe();
            }
            finally
            {
                // Runs on success and on both handled failure paths, so the resend loading
                // indicator is always cleared.
                ViewModel.IsLoadingResend = false;
            }
        }

        /// <summary>
        /// async void and dispatched on the parameter's runtime type; an unknown parameter type or
        /// card type throws ArgumentOutOfRangeException from this void method.
        /// </summary>
        public override async void Initialize(ParametersModel parametersModel)
        {
            switch (parametersModel)
            {
                case PostcardCardEditViewModel cardEditViewModel:
                {
                    // A card being edited opens in the video-edit variant when it has a video and
                    // in the plain edit variant otherwise; both start at the Customization step.
                    var containsVideo = await CardService.HasVideoAsync(
                        cardEditViewModel.CardId,
                        GetCancellationToken());
                    if (containsVideo)
                    {
                        ViewModel = PostcardViewModel.ForVideoEdit(cardEditViewModel.CardId);
                    }
                    else
                    {
                        ViewModel = PostcardViewModel.ForCardEdit(cardEditViewModel.CardId);
                    }

                    ViewModel.SetChild(Step.Customization, 0);
                    break;
                }
                case PostcardCardResendViewModel resendViewModel:
                    // Resend sets no starting step here.
                    ViewModel = PostcardViewModel.ForCardResend(resendViewModel.OrderId);
                    break;
                case PostcardCardTypeViewModel cardTypeViewModel:
                {
                    // A new card starts at the Layout step; Layout and Photo select the
                    // multi-photo or single-photo view model.
                    ViewModel = cardTypeViewModel.Type switch
                    {
                        PostcardCardType.Layout => PostcardViewModel.ForMultiPhotoCard(),
                        PostcardCardType.Photo =>
                            PostcardViewModel.ForPhotoCard(),
                        _ => throw new ArgumentOutOfRangeException()
                    };

                    ViewModel.SetChild(Step.Layout, 0);
                    break;
                }
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public Task<PermissionStatus> CheckStoragePermissionAsync(CancellationToken cancellationToken)
            => this.CheckPermissionAsync<Permissions.StorageRead>(cancellationToken);

        public Task<PermissionStatus> CheckCameraPermissionAsync(CancellationToken cancellationToken)
            => this.CheckPermissionAsync<Permissions.Camera>(cancellationToken);

        public async Task<PermissionStatus> CheckPermissionAsync<TPermission>(CancellationToken cancellationToken)
            where TPermission : Permissions.BasePermission, new()
        {
            try
            {
                // The permission is requested only when it is not already granted; cancellation is
                // checked after the request and again before returning, so a cancelled caller gets
                // OperationCanceledException rather than a status.
                var status = await Permissions.CheckStatusAsync<TPermission>();
                if (status != PermissionStatus.Granted)
                {
                    status = await Permissions.RequestAsync<TPermission>();
                    cancellationToken.ThrowIfCancellationRequested();
                }

                cancellationToken.ThrowIfCancellationRequested();

                return status;
            }
            catch (FeatureNotSupportedException)
            {
                throw;
            }
            catch (FeatureNotEnabledException)
            {
                throw;
            }
            catch (PermissionException)
            {
                throw;
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return PermissionStatus.Unknown;
            }
        }
    }
}
