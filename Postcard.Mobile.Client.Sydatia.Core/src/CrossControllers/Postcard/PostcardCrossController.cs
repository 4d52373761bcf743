/*
 * Coordinates the postcard editor screen between a PostcardViewModel, a card data source that
 * persists the card, and a photo editor view that holds a stack of viewable transforms. The view
 * model calls back into this controller through its delegate interface, and user edits are
 * forwarded to the data source setters. The data source raises CardChanged, and the handler copies
 * the new card into the view model and rebuilds the editor's transform stack on the UI thread. Any
 * change on the editor view is serialized to JSON into the view model's TransformsState. The
 * platform delegate and the editor view are held only through weak references. Initialize must set
 * ViewModel before CardChanged fires, because the handler writes to it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reactive;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using AsyncAwaitBestPractices;
using AutoMapper;
using Quaritro.Xamarin.Localize.Extensions.CrossPlatform;
using Quaritro.Xamarin.PhotoEditor;
using Quaritro.Xamarin.PhotoEditor.Image;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Visitor;
using FluentValidation.Results;
using Microsoft.Maui.ApplicationModel;
using Newtonsoft.Json;
using Postcard.Mobile.Api.Client.Exceptions;
using Postcard.Mobile.Client.Sydatia.Core.Analytics;
using Postcard.Mobile.Client.Sydatia.Core.Delegate.Postcard;
using Postcard.Mobile.Client.Sydatia.Core.Handler.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Models;
using Postcard.Mobile.Client.Sydatia.Core.Serialization;
using Postcard.Mobile.Client.Sydatia.Core.Services;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Alert;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Recipients;
using Postcard.Mobile.Data.Entities.Owned;
using ReactiveUI;

namespace Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Postcard;

/// <summary>
/// Assigns itself as ViewModel.Delegate, so the view model's commands land in the On... methods
/// below.
/// </summary>
public class PostcardCrossController : BaseCrossController<PostcardViewModel, ParametersModel>, IPostcardViewModelDelegate
{
    private IDispatcherHelper DispatcherHelper { get; }

    private ICardService CardService { get; }

    private IExceptionsInteractionHandler ExceptionsHandler { get; }

    private IAlertTriggerService AlertTriggerService { get; }

    private IAppConfigurationService AppConfigurationService { get; }

    private ICrashTrackerService Crashes { get; }

    private IContactService ContactService { get; }

    private IMapper Mapper { get; }

    private IPostcardAnalyticsEventService PostcardAnalyticsEventService { get; }

    /// <summary>
    /// Invoked by OnRotatePicture with the view and a 90-degree step before the stored angle is
    /// advanced; the null-conditional call makes an unassigned callback a no-op.
    /// </summary>
    public Action<IPhotoEditorView, int> UpdatePhotoEditorViewDegrees { get; set; } = null!;

    public CancellationTokenSource CancellationTokenSource { get; set; } = null!;

    /// <summary>
    /// Returns CancellationToken.None when no source is assigned. Data-source calls take their
    /// token from here, so cancelling the assigned source cancels them as a group.
    /// </summary>
    public CancellationToken GetCancellationToken()
    {
        return CancellationTokenSource?.Token ?? CancellationToken.None;
    }

    /// <summary>
    /// The serializer is created on first use and then shared by serialization and deserialization.
    /// </summary>
    private readonly Lazy<JsonTransformSerializer>? _transformSerializer = new Lazy<JsonTransformSerializer>();
    private JsonTransformSerializer TransformSerializer => _transformSerializer.Value;

    public IObservable<Unit> CardInitialized => _cardInitialized;
    /// <summary>
    /// An AsyncSubject emits only the last value, and only after OnCompleted. It replays that value
    /// to late subscribers, so each subscriber sees exactly one Unit once the first card has
    /// loaded; later OnNext and OnCompleted calls are ignored.
    /// </summary>
    private readonly ISubject<Unit> _cardInitialized = new AsyncSubject<Unit>();

    public ICardDataSource CardDataSource
    {
        get => _cardDataSource;
        // Detaches from the old source before swapping, so a replaced source stops pushing into
        // this controller. Assigning null, as RemoveCardAsync does, only detaches.
        private set
        {
            if (_cardDataSource != null)
                _cardDataSource.CardChanged -= CardDataSourceOnCardChanged;

            _cardDataSource = value;

            if (value != null)
                _cardDataSource.CardChanged += CardDataSourceOnCardChanged;
        }
    }
    private ICardDataSource _cardDataSource = null!;
    /// <summary>
    /// Weak references keep the controller from holding the platform delegate or view alive. The
    /// getters return null once the target is collected, despite the non-nullable types, which is
    /// why some callers use ?.
    /// </summary>
    private readonly WeakReference<IPostcardCrossControllerDelegate> _weakDelegate = new WeakReference<IPostcardCrossControllerDelegate>(null!);
    WeakReference<IPhotoEditorView>? _weakPhotoEditorView = new WeakReference<IPhotoEditorView>(null!);

    public PostcardCrossController(
        IDispatcherHelper dispatcherHelper,
        ICardService cardService,
        IAppConfigurationService appConfigurationService,
        ICardDataSource cardDataSource,
        IExceptionsInteractionHandler exceptionsHandler,
        IPostcardAnalyticsEventService mPAnalyticsEventService,
        IAlertTriggerService alertTriggerService,
        ICrashTrackerService crashes,
        IContactService contactService,
        IMapper mapper)
    {
        ArgumentNullException.ThrowIfNull(dispatcherHelper);
        ArgumentNullException.ThrowIfNull(cardService);
        ArgumentNullException.ThrowIfNull(appConfigurationService);
        ArgumentNullException.ThrowIfNull(cardDataSource);
        ArgumentNullException.ThrowIfNull(exceptionsHandler);
        ArgumentNullException.ThrowIfNull(mPAnalyticsEventService);
        ArgumentNullException.ThrowIfNull(alertTriggerService);
        ArgumentNullException.ThrowIfNull(crashes);
        ArgumentNullException.ThrowIfNull(contactService);
        ArgumentNullException.ThrowIfNull(mapper);

        DispatcherHelper = dispatcherHelper;
        CardService = cardService;
        AppConfigurationService = appConfigurationService;
        // Assigned through the property so that CardChanged is subscribed from construction.
        CardDataSource = cardDataSource;
        ExceptionsHandler = exceptionsHandler;
        AlertTriggerService = alertTriggerService;
        Crashes = crashes;
        ContactService = contactService;
        Mapper = mapper;
        PostcardAnalyticsEventService = mPAnalyticsEventService;
    }

    /// <summary>
    /// Settable from outside but readable only inside this class; it resolves the weak reference on
    /// each read.
    /// </summary>
    public IPostcardCrossControllerDelegate Delegate
    {
        private get
        {
            IPostcardCrossControllerDelegate? res = null;
            _weakDelegate?.TryGetTarget(out res);
            return res!;
        }
        set => _weakDelegate.SetTarget(value);
    }

    [JsonIgnore]
    public IPhotoEditorView PhotoEditorView
    {
        get
        {
            IPhotoEditorView? res = null;
            _weakPhotoEditorView?.TryGetTarget(out res);
            return res!;
        }
        // Unsubscribes the previous view, stores the new one and notifies the view model, even for
        // null. It then routes the push, pop, image-source and transform events to
        // OnTransformChanged, so every edit is reserialized.
        set
        {
            IPhotoEditorView? current = null;
            _weakPhotoEditorView?.TryGetTarget(out current);

            ClearPhotoEditorView(current);
            _weakPhotoEditorView.SetTarget(value);
            ViewModel.PhotoEditorViewChanged(value);

            if (value == null)
                return;

            value.TransformPushed += OnTransformChanged;
            value.TransformPopped += OnTransformChanged;
            value.ImageSourceChanged += OnTransformChanged;
            value.TransformChanged += OnTransformChanged;
        }
    }

    private void ClearPhotoEditorView(IPhotoEditorView photoEditorView)
    {
        if (photoEditorView == null)
            return;

        photoEditorView!.TransformPushed -= OnTransformChanged;
        photoEditorView.TransformPopped -= OnTransformChanged;
        photoEditorView.ImageSourceChanged -= OnTransformChanged;
        photoEditorView.TransformChanged -= OnTransformChanged;
    }

    void OnTransformChanged(object? sender, EventArgs e)
    {
        UpdateTransforms();
    }

    public void StartNavigation() => ViewModel.StartNavigation();

    /// <summary>
    /// Assigning null clears the old view model's delegate but returns before base.ViewModel
    /// changes, so the base keeps the old instance with no delegate.
    /// </summary>
    public override PostcardViewModel ViewModel
    {
        get => base.ViewModel;
        set
        {
            if (base.ViewModel == value)
                return;

            if (base.ViewModel != null)
                base.ViewModel.Delegate = null;

            if (value == null)
                return;

            base.ViewModel = value;
            base.ViewModel.Delegate = this;
        }
    }

    /// <summary>
    /// Applies a freshly loaded or changed card to the view model and editor. All UI-bound work is
    /// marshalled through CheckBeginInvokeOnUI.
    /// </summary>
    private void CardDataSourceOnCardChanged(object? sender, CardChangedEventArgs e)
    {
        DispatcherHelper.CheckBeginInvokeOnUI(() =>
        {
            ViewModel.CardId = e.NewCard.Id;
            ViewModel.Message = e.NewCard.Message;
            ViewModel.Recipients = e.Recipients;
            ViewModel.HasVideo = e.NewCard.Video is not null;
            ViewModel.FontSettings = e.NewCard.FontSettings;

            // Transforms are stored as a JSON string on the card's photo. A null or empty string
            // leaves the editor's current stack untouched.
            var transforms = e.NewCard.Photo?.Transforms;
            if (!string.IsNullOrEmpty(transforms))
            {
                // Only deserialized items that are IViewableTransform are replayed into the
                // editor.
                var viewableTransforms = TransformSerializer.Deserialize(transforms)
                    .OfType<IViewableTransform>();

                // Pops until PopTransform returns null, which empties the stack so the saved
                // transforms are replayed onto a clean editor.
                if(PhotoEditorView is not null)
                {
                    while (PhotoEditorView.PopTransform() is not null);

                    foreach (var viewableTransform in viewableTransforms)
                    {
                        // LayoutTransform is pushed with the true flag, the same flag
                        // OnResetTransforms and OnChangeLayout use for the transform they push
                        // after clearing.
                        if (viewableTransform is LayoutTransform)
                            PhotoEditorView.PushTransform(viewableTransform, true);
                        else
                            PhotoEditorView.PushTransform(viewableTransform);
                    }
                }
            }

            // Completing the AsyncSubject releases the one-shot CardInitialized signal to
            // subscribers.
            _cardInitialized.OnNext(default);
            _cardInitialized.OnCompleted();
        });

        // Runs right after the UI work is scheduled, against whatever recipients the view model
        // holds at that moment.
        if (ViewModel.HasRecipient)
            PostcardAnalyticsEventService.LogCardReadyToSend();
    }

    public Task OnSendCardClickAsync()
    {
        return SendCardAsync();
    }

    /// <summary>
    /// Combines data-source validation with a picture check, then reports either success or one or
    /// more incomplete-card alerts through the delegate.
    /// </summary>
    async Task SendCardAsync()
    {
        ValidationResult validResult = await CardDataSource.CardCanBeSend(default);
        // The visitor collects editor views from the tree. Every view after the first must have an
        // image source, so a root with two slots, one of them empty, gives hasPicture false. With
        // no views beyond the first, All returns true.
        var visitor = new EnumerablePhotoEditorViewVisitor();
        PhotoEditorView!.Accept(visitor);
        bool hasPicture = visitor.PhotoEditorViews.Skip(1).All(ev => ev.ImageSource != null);

        if (validResult.IsValid && hasPicture)
        {
            Delegate!.OnCardValidate();
        }
        else
        {
            // Both branches can fire. A missing picture plus a non-address validation error raises
            // the no-picture alert twice.
            if (!hasPicture)
                Delegate!.OnCardIncomplet(new AlertNoPictureViewModel());

            if (validResult.Errors.Any())
            {
                // Only the first validation error chooses the alert. An error on CardAddresses
                // means no recipient; any other property falls back to the no-picture alert.
                var firstError = validResult.Errors.Take(1).FirstOrDefault()!;
                var card = new Data.Entities.Card();
                if (firstError.PropertyName.Equals(nameof(card.CardAddresses)))
                {
                    Delegate!.OnCardIncomplet(new AlertNoRecipientViewModel());
                }
                else
                {
                    Delegate!.OnCardIncomplet(new AlertNoPictureViewModel());
                }
            }
        }
    }

    public Task OnChangeMessageAsync(string message)
    {
        // Logged on every message change, before the save is started.
        PostcardAnalyticsEventService.LogAddCardText();
        return CardDataSource.SetMessageAsync(message, GetCancellationToken());
    }

    public Task OnChangeFontSettingsAsync(FontSettings fontSettings)
    {
        return CardDataSource.SetFontSettingsAsync(fontSettings, GetCancellationToken());
    }

    public Task OnChangeRecipientsAsync(List<RecipientItemViewModel> recipients)
    {
        return CardDataSource.SetRecipientsAsync(recipients, GetCancellationToken());
    }

    /// <summary>
    /// Empties the stack and pushes a fresh CropRotateTransform, leaving a single transform in the
    /// stack.
    /// </summary>
    public void OnResetTransforms(IPhotoEditorView photoEditorView)
    {
        while (photoEditorView.PopTransform() is not null) ;

        var cropRotateTransform = new CropRotateTransform();
        photoEditorView.PushTransform(cropRotateTransform, true);
    }

    public void OnChangePicture(IPhotoEditorView photoEditorView)
    {
        UpdateTransforms();
    }

    public void OnTransformsChange(string transformsState)
    {
        // Persisted without awaiting. The caller continues while SafeFireAndForget observes the
        // task.
        CardDataSource.SetTransformAsync(transformsState, GetCancellationToken()).SafeFireAndForget();
    }

    public Task OnVideoChangeAsync(int durationInSeconds, string path, string fileNameWithExtension)
    {
        PostcardAnalyticsEventService.LogVideoPicked();
        return CardDataSource.SetVideoAsync(durationInSeconds, path, fileNameWithExtension, GetCancellationToken());
    }

    public List<Layout> GetLayouts()
    {
        return AppConfigurationService.AvailableLayouts;
    }

    public async Task OnPlayVideoCommandClickAsync()
    {
        // Asks the card service for the stored video path of the current card id, then hands the
        // path to the delegate for playback.
        string filePath = await CardService.GetVideoFilePathAsync(CardDataSource.CardId, GetCancellationToken());
        Delegate!.OnPlayVideoAtPath(filePath);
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

    public void OnWantAddOrEditVideoClick(Step fromStep)
    {
        ViewModel.GoToStep(Step.Video, fromStep);
    }

    /// <summary>
    /// On failure the error is tracked rather than rethrown, and HasVideo keeps its previous value.
    /// </summary>
    public async Task OnDeleteVideoClickAsync()
    {
        try
        {
            await CardDataSource.DeleteVideoAsync(GetCancellationToken());
            ViewModel.HasVideo = false;
        }
        catch (Exception e)
        {
            Crashes.TrackError(e);
        }
    }

    /// <summary>
    /// A null layout is ignored. Each editor-view rectangle of the layout becomes one
    /// ItemLayoutModel built from its Left, Top, Right and Bottom edges.
    /// </summary>
    public void OnChangeLayout(Layout layout)
    {
        if (layout == null)
            return;

        var layoutModel = new LayoutModel
        {
            ItemLayoutModels = layout.EditorViews.Select(e => new ItemLayoutModel(new RectModel(e.Left, e.Top, e.Right, e.Bottom))).ToList()
        };

        var layoutTransform = new LayoutTransform(layoutModel);

        // Removes the current transforms so that the new layout transform becomes the base of the
        // stack.
        foreach (var viewableTransform in PhotoEditorView.Transforms)
        {
            PhotoEditorView.PopTransform();
        }

        PhotoEditorView.PushTransform(layoutTransform, true);
        // Serializes explicitly and logs the chosen layout name for analytics.
        UpdateTransforms();
        PostcardAnalyticsEventService.LogTemplateChoose(layout.Name);
    }

    /// <summary>
    /// An empty stack returns early, so TransformsState keeps its last value instead of being
    /// overwritten with an empty list.
    /// </summary>
    void UpdateTransforms()
    {
        var transforms = PhotoEditorView.Transforms.ToList();
        if (transforms.Count == 0)
            return;

        var serialized = TransformSerializer.Serialize(transforms);
        ViewModel.TransformsState = serialized;
    }

    /// <summary>
    /// Does nothing without a view or without a CropRotateTransform in its stack; only the first
    /// one found is rotated.
    /// </summary>
    public void OnRotatePicture(IPhotoEditorView photoEditorView)
    {
        if (photoEditorView == null)
            return;

        var rotateTransform = photoEditorView.Transforms.OfType<CropRotateTransform>().FirstOrDefault();

        if (rotateTransform == null)
            return;

        UpdatePhotoEditorViewDegrees?.Invoke(photoEditorView, 90);

        // Advances by 90 degrees modulo 360, so 270 becomes 0 and the angle stays within 0 to 270.
        rotateTransform.Rotate.Degrees = (rotateTransform.Rotate.Degrees + 90) % 360;
    }

    public void OnFilterClick(IPhotoEditorView photoEditorView)
    {
        Delegate?.FilterClick(photoEditorView);
    }

    public void OnApplyFilter(IPhotoEditorView photoEditorView, ImageFilterTransform imageFilterTransform)
    {
        // Passing the type explicitly makes the helper replace any existing ImageFilterTransform
        // with the new one.
        ApplyCustomizationTransformToPhotoEditorView(photoEditorView, imageFilterTransform, typeof(ImageFilterTransform));
        PostcardAnalyticsEventService.LogCustomization(MPAnalyticsEvents.Value.CustomizationFilter);
    }

    public void OnStickersClick()
    {
        Delegate?.StickersClick();
    }

    public void OnApplyStickers(DrawImageTransform drawImageTransform)
    {
        // A null sticker removes the first DrawImageTransform, if one exists; otherwise the
        // sticker replaces any existing transform of its exact type. The customization is logged
        // in both cases.
        if (drawImageTransform == null)
        {
            var drawImageTransformToRemove = PhotoEditorView.Transforms.ToList().FirstOrDefault(t => t is DrawImageTransform);
            if (drawImageTransformToRemove != null)
            {
                PhotoEditorView.RemoveTransform(drawImageTransformToRemove);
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
        // Mirrors the sticker handling for DrawTextTransform: null removes the first existing text
        // transform, otherwise it is replaced.
        if (drawTextTransform == null)
        {
            var drawImageTransformToRemove = PhotoEditorView.Transforms.ToList().FirstOrDefault(t => t is DrawTextTransform);
            if (drawImageTransformToRemove != null)
            {
                PhotoEditorView.RemoveTransform(drawImageTransformToRemove);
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
            // Removal matches either overlay transform type, so a null overlay clears whichever
            // kind is present.
            var imageOverlayTransformToRemove = PhotoEditorView.Transforms.ToList().FirstOrDefault(t => t is DrawImageOvelayTransform or ImageOverlayTransform);
            if (imageOverlayTransformToRemove != null)
            {
                PhotoEditorView.RemoveTransform(imageOverlayTransformToRemove);
            }
        }
        else
        {
            ApplyCustomizationTransform(drawImageOvelayTransform);
        }
        PostcardAnalyticsEventService.LogCustomization(MPAnalyticsEvents.Value.CustomizationOverlay);
    }

    /// <summary>
    /// Matches on exact runtime type, so subclasses are not replaced. Removing before pushing keeps
    /// at most one transform of each type added through here.
    /// </summary>
    private void ApplyCustomizationTransform(IViewableTransform transformToAdd)
    {
        var transformOfTheRightType = PhotoEditorView.Transforms.ToList()
            .FirstOrDefault(t => t.GetType() == transformToAdd.GetType());

        if (transformOfTheRightType != null)
        {
            PhotoEditorView.RemoveTransform(transformOfTheRightType);
        }

        PhotoEditorView.PushTransform(transformToAdd);

        // The first LayoutTransform becomes the editing target, or null when the stack has none.
        var editing = PhotoEditorView.Transforms.FirstOrDefault(t => t is LayoutTransform);
        PhotoEditorView.EditingTransform = editing;
    }

    /// <summary>
    /// The type comes from the explicit argument or else from the transform's runtime type; an
    /// exception is thrown when both are null. A null transform with a type only removes.
    /// </summary>
    private static void ApplyCustomizationTransformToPhotoEditorView<TViewableTransfrom>(IPhotoEditorView photoEditorView, TViewableTransfrom? transformToAdd = null,
        Type? type = null) where TViewableTransfrom : class, IViewableTransform
    {
        var transforms = photoEditorView.Transforms.ToList();
        var typeOfTransform = type ?? transformToAdd?.GetType() ?? throw new Exception();

        var lastTransform = transforms.FirstOrDefault(t => t.GetType() == typeOfTransform);
        if (lastTransform is not null)
        {
            photoEditorView.RemoveTransform(lastTransform);
        }

        if (transformToAdd != null)
        {
            photoEditorView.PushTransform(transformToAdd);
            // Editing focus prefers the first LayoutTransform and falls back to the first
            // CropRotateTransform.
            var editingTransform = photoEditorView.Transforms.FirstOrDefault(t => t is LayoutTransform) ?? photoEditorView.Transforms.FirstOrDefault(t => t is CropRotateTransform);
            photoEditorView.EditingTransform = editingTransform;
        }
    }

    /// <summary>
    /// If the card has media, the delegate is asked to show a save-or-discard alert. Otherwise the
    /// card is cleared in the background and the delegate navigates back. Each delegate method is
    /// captured when the UI call is scheduled.
    /// </summary>
    public async void OnBackClick()
    {
        if (await CardService.HasMediaAsync(CardDataSource.CardId))
        {
            DispatcherHelper.CheckBeginInvokeOnUI(Delegate.OnBackWithAskAlertForSavingCard);
        }
        else
        {
            RemoveCardAsync().SafeFireAndForget();
            DispatcherHelper.CheckBeginInvokeOnUI(Delegate.OnBack);
        }
    }

    public Task OnResendEventAsync()
    {
        // Only resend view models carry an OrderId; without one nothing is done.
        if (ViewModel.OrderId.HasValue)
            return ResendCardAsync(ViewModel.OrderId.Value, GetCancellationToken());

        return Task.CompletedTask;
    }

    public Task RemoveCardAsync()
    {
        // The id is read before the source is detached, because ClearCardAsync still needs it.
        // After this, CardChanged is no longer handled.
        int cardId = CardDataSource.CardId;
        CardDataSource = null!;

        return CardService.ClearCardAsync(cardId, GetCancellationToken());
    }

    public void OnProposeToAddVideo()
    {

        // Offers the video prompt only when the alert service allows it and the card has no video
        // yet.
        if (AlertTriggerService.ShouldShowAlertProposingToAddVideo() && !ViewModel.HasVideo)
        {
            Delegate.OnProposeToAddVideo(new AlertProposeToAddVideoViewModel());
        }
    }

    public void OnAddVideoClick(Step fromStep)
    {
        // An existing video opens the edit-or-remove alert instead of the video step.
        if (ViewModel.HasVideo)
        {
            Delegate.OnShowEditOrRemoveAlertVideo();
        }
        else
        {
            ViewModel.GoToStep(Step.Video, fromStep);
        }
    }

    public async Task InitializeCardAsync(int? cardId, CancellationToken cancellationToken = default)
    {
        // Loads or creates the card first. For a new card opened for a contact, that contact is
        // then set as the only recipient.
        await CardDataSource.InitializeCardAsync(cardId, cancellationToken);

        if (ParameterModel is PostcardCardTypeViewModel postcardCardTypeViewModel && postcardCardTypeViewModel.ContactId != null)
        {
            var recipientItemViewModel = await ContactService.GetHasRecipientAsync(postcardCardTypeViewModel.ContactId, cancellationToken);
            ViewModel.Recipients = new List<RecipientItemViewModel>(1)
            {
                recipientItemViewModel
            };
        }
    }

    /// <summary>
    /// Failures in the inner download-and-display block and in fetching the details are each passed
    /// to the exception handler, followed by back navigation. Other exception types propagate. The
    /// finally block clears IsLoadingResend in every case.
    /// </summary>
    public async Task ResendCardAsync(int orderId, CancellationToken cancellationToken)
    {
        try
        {
            CardDetails cardDetails = await CardService.GetResendCardDetails(orderId, cancellationToken);

            try
            {
                // Requires the view model to already have a CardId; the photo is downloaded for
                // that card.
                string photoPath = await CardService.DownloadPhotoForCardAsync(ViewModel.CardId!.Value, cardDetails.PhotoUrl, cancellationToken);
                IImageSource imageSource = await Delegate.GetImageSourceFromPathAsync(photoPath, cancellationToken);

                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    var customizationChild = ViewModel.Children.FirstOrDefault();

                    ViewModel.Message = cardDetails.Message;
                    ViewModel.FontSettings = cardDetails.FontSettings;
                    // Clears the first child's editor, then installs one full-frame overlay with
                    // rectangle (0,0,1,1) holding the downloaded image and a CropRotateTransform,
                    // wrapped in a LayoutTransform.
                    customizationChild.PhotoEditorView.Transforms = Enumerable.Empty<IViewableTransform>();

                    foreach (var viewableTransform in PhotoEditorView.Transforms)
                    {
                        PhotoEditorView.PopTransform();
                    }

                    customizationChild.PhotoEditorView.PushTransform(new LayoutTransform(new[] { new ImageOverlayTransform(imageSource, new RectangleF(0, 0, 1, 1), new IViewableTransform[] { new CropRotateTransform() }) }), true);

                    UpdateTransforms();
                    // Moves to the customization step's first child once the photo is in place.
                    ViewModel.SetChild(Step.Customization, 0);
                });
            }
            catch (RequestFailedException e)
            {
                await ExceptionsHandler.HandleAsync(e);
                ViewModel.BackClickCommand.Execute().Subscribe();
            }
        }
        catch (Exception e) when (e is ResendCardNotAvailableException or RequestFailedException)
        {
            await ExceptionsHandler.HandleAsync(e);
            ViewModel.BackClickCommand.Execute().Subscribe();
        }
        finally
        {
            ViewModel.IsLoadingResend = false;
        }
    }

    /// <summary>
    /// Chooses the view model from the parameter type. An edit opens at Customization, with a video
    /// or without-video card depending on the stored video. A resend builds a without-video card
    /// carrying the order id and sets no step. A new card opens at Video for the video type and at
    /// Customization otherwise. Any other parameter throws.
    /// </summary>
    public override async void Initialize(ParametersModel parametersModel)
    {
        switch (parametersModel)
        {
            case PostcardCardEditViewModel p:
                if (await CardService.HasVideoAsync(p.CardId, GetCancellationToken()))
                {
                    ViewModel = PostcardViewModel.ForCard(
                        PostcardCardType.Video,
                        cardId: p.CardId);
                }
                else
                {
                    ViewModel = PostcardViewModel.ForCard(
                        PostcardCardType.WithoutVideo,
                        cardId: p.CardId);
                }
                ViewModel.SetChild(Step.Customization);
                break;
            case PostcardCardResendViewModel pr:
                ViewModel = PostcardViewModel.ForCard(PostcardCardType.WithoutVideo, orderId: pr.OrderId);

                break;
            case PostcardCardTypeViewModel p:
                ViewModel = PostcardViewModel.ForCard(p.Type);

                ViewModel.SetChild(p.Type == PostcardCardType.Video ? Step.Video : Step.Customization);
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    public Task<PermissionStatus> CheckStoragePermissionAsync(CancellationToken cancellationToken)
    {
        return CheckPermissionAsync<Permissions.StorageRead>(cancellationToken);
    }

    public Task<PermissionStatus> CheckCameraPermissionAsync(CancellationToken cancellationToken)
    {
        return CheckPermissionAsync<Permissions.Camera>(cancellationToken);
    }

    /// <summary>
    /// Checks the permission and requests it only when it is not already granted. Cancellation is
    /// checked after these awaits, because the permission calls take no token.
    /// </summary>
    public async Task<PermissionStatus> CheckPermissionAsync<TPermission>(CancellationToken cancellationToken)
        where TPermission : Permissions.BasePermission, new()
    {
        try
        {
            PermissionStatus status = await Permissions.CheckStatusAsync<TPermission>();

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
