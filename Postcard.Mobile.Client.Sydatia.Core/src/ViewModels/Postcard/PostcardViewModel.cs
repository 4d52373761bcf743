/*
 * Coordinates the postcard wizard across an ordered list of child step view models. Each child
 * contributes InnerStepCount pages, and VirtualIndex is a flat position over all of them. A shared
 * mapping turns VirtualIndex into a child position and an inner index, which are pushed to every
 * child's CurrentIndex and exposed as CurrentChild, CurrentStep and CurrentPage. Next and Previous
 * ask the current child first and cross into another child only when it returns zero. User actions
 * and changes to the message, font settings, recipients and transforms are forwarded to a weakly
 * held delegate. ForCard builds the child list for a card type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using DynamicData;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Postcard.Mobile.Client.Sydatia.Core.Delegate.Postcard;
using Postcard.Mobile.Client.Sydatia.Core.Extensions;
using Postcard.Mobile.Client.Sydatia.Core.Helpers;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Postcard;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Recipients;
using Postcard.Mobile.Data.Entities.Owned;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Quaritro.Xamarin.CrossPlatform;
using Quaritro.Xamarin.PhotoEditor;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard;

public class PostcardViewModel : BaseRxViewModelLocalized<PostcardLocalizedModel>
{
    public IPostcardAnalyticsEventService PostcardAnalyticsEventService { get; } =
        ServiceLocator.Current.GetService<IPostcardAnalyticsEventService>();
    
    /// <summary>
    /// Used only to turn the recipient list into FormattedAddress.
    /// </summary>
    private IAddressFormatterService AddressFormatterService { get; } =
        ServiceLocator.Current.GetService<IAddressFormatterService>();
    
    public PostcardViewModel(
        int? cardId,
        List<BaseChildPostcardViewModel> children)
    {
        // Editing means an existing card id was supplied; a new card passes null.
        IsEditing = cardId.HasValue;
        CardId = cardId;
        Children = children;
        // Children read Parent lazily, for example for the photo title and delegate calls, so
        // Parent is set before any index is pushed to them.
        Children.ForEach(c => c.Parent = this);
            
            
        // StepsCount     
        _stepsCount = Children
            .Select(c => c.WhenAnyValue(x => x.InnerStepCount))
            .CombineLatest(counts => counts.Sum())
            .ToProperty(this, nameof(StepsCount));
        
        // Maps VirtualIndex to a child by subtracting each child's InnerStepCount in turn. With
        // counts [1,1,4,1,1], VirtualIndex 4 becomes 3, then 2, and lands in child 2 at inner
        // index 2. Publish lets the three subscribers below share one evaluation per change.
        var currentPageIndex =
            this.WhenAnyValue(
                    vm => vm.VirtualIndex,
                    vm => vm.StepsCount,
                    (i, c) => new { CurrentIndex = i, StepsCount = c })
                .Select(x =>
                    {
                        var i = x.CurrentIndex;
                        for (int childPos = 0; childPos < Children.Count; childPos++)
                        {
                            var count = Children[childPos].InnerStepCount;
                            // A child with zero inner steps always satisfies this test, so it is
                            // skipped and never becomes current through this mapping.
                            if (i >= count)
                            {
                                i -= count;
                                continue;
                            }
                            return new { ParentIndex = x.CurrentIndex, ChildIndex = childPos, ChildInnerIndex = i };
                        }

                        // An index past the last step, or an empty child list, falls back to the
                        // first child's first inner step.
                        return new { ParentIndex = 0, ChildIndex = 0, ChildInnerIndex = 0 };
                    })
                .Publish();
        
        // Binds children
        currentPageIndex
            .Subscribe(x =>
            {
                // Only the child at ChildIndex gets a number; every other child gets null, which
                // the photo step treats as having no current slot.
                for (var i = 0; i < children.Count; i++)
                {
                    var child = children[i];
                    child.CurrentIndex = i != x.ChildIndex
                        ? null
                        : x.ChildInnerIndex;   
                }
            });
        
        // CurrentChildIndex
        _currentChildIndex = currentPageIndex
            .Select(i => i.ChildIndex)
            .ToProperty(this, nameof(CurrentChildIndex));
        
        // CurrentChildInnerIndex
        _currentChildInnerIndex = currentPageIndex
            .Select(i => i.ChildInnerIndex)
            .ToProperty(this, nameof(CurrentChildInnerIndex));

        // Connecting only after all subscribers are attached ensures none of them misses the first
        // mapped value.
        currentPageIndex.Connect();
        
        // CurrentChild
        _currentChild = this.WhenAnyValue(vm => vm.CurrentChildIndex)
            .Select(i => Children[i])
            .ToProperty(this, nameof(CurrentChild));

        // CurrentPage
        _currentPage = this
            .WhenAnyValue(vm => vm.CurrentChildIndex)
            .Select(i => Children[i].Step switch
            {
                Step.Video => Page.Recto,
                Step.Layout => Page.Recto,
                Step.Photo => Page.Recto,
                Step.Customization => Page.Recto,
                Step.Verso => Page.Verso,
                Step.Resend => Page.Recto,
                _ => throw new ArgumentOutOfRangeException()
            })
            .ToProperty(this, nameof(CurrentPage));

        // CurrentStep
        _currentStep = this
            .WhenAnyValue(vm => vm.CurrentChildIndex)
            .Select(i => Children[i].Step)
            .ToProperty(this, nameof(CurrentStep));
        
        // Message
        this
            .WhenAnyValue(vm => vm.Message)
            .Select(m => Delegate?.OnChangeMessageAsync(m))
            .Subscribe();
        
        // FontSettings
        this
            .WhenAnyValue(vm => vm.FontSettings)
            .Select(fs => Delegate?.OnChangeFontSettingsAsync(fs))
            .Subscribe();
        
        // Recipients
        this.WhenAnyValue(vm => vm.Recipients)
            .Select(r => Delegate?.OnChangeRecipientsAsync(r))
            .Subscribe();

        // CanGoPrevious
        _canGoPrevious = this
            .WhenAnyValue(
                vm => vm.CurrentChildIndex,
                vm => vm.Children,
                (i, c) => new { CurrentIndex = i, Children = c })
            .Select(x =>
            {
                // The first child has nothing before it. Otherwise going back is blocked when the
                // preceding child is Verso or Resend.
                if (x.CurrentIndex == 0) return false;
                var step = x.Children[x.CurrentIndex - 1].Step;
                return step is not Step.Verso and not Step.Resend;
            })
            .ToProperty(this, x => x.CanGoPrevious);
        
        // Compares the child position, not VirtualIndex, with StepsCount - 1. It also disallows
        // moving forward while the current child is Verso or Resend.
        _canGoNext = this
            .WhenAnyValue(vm => vm.CurrentChildIndex, vm => vm.StepsCount,
                (i, c) => new { CurrentIndex = i, StepsCount = c })
            .Select(x =>
            {
                var i = x.CurrentIndex;
                if (i >= x.StepsCount - 1) return false;
                if (Children[i].Step == Step.Verso
                    || Children[i].Step == Step.Resend) return false;
                return true;
            })
            .ToProperty(this, x => x.CanGoNext);
        
        // The chained expression follows CurrentChild and then its Title, so the title updates
        // when either one changes.
        _title = this
            .WhenAnyValue(vm => vm.CurrentChild.Title)
            .ToProperty(this, nameof(Title));

        // A null list and an empty list both count as having no recipient.
        _hasRecipient = this
            .WhenAnyValue(vm => vm.Recipients)
            .Select(static r => r is not null && r.Any())
            .ToProperty(this, nameof(HasRecipient));

        _formattedAddress = this
            .WhenAnyValue(vm => vm.Recipients)
            .Select(FormatAddressFromRecipients)
            .ToProperty(this, nameof(FormattedAddress));

        // A null list counts as zero, so the add label shows; one or more recipients switch it to
        // the modify label.
        this
            .WhenAnyValue(vm => vm.Recipients)
            .Select(r => r?.Count ?? 0)
            .Select(c => c > 0
                ? LocalizedModel.ModifyAddressLabel
                : LocalizedModel.AddAddressLabel)
            .ToPropertyEx(this, vm => vm.AddRecipientButtonTitle);

        // A whitespace-only message counts as empty and keeps the add label.
        this
            .WhenAnyValue(vm => vm.Message)
            .Select(string.IsNullOrWhiteSpace)
            .Select(emptyOrNull => emptyOrNull
                ? LocalizedModel.AddMessageLabel
                : LocalizedModel.ModifyMessageLabel)
            .ToPropertyEx(this, vm => vm.AddMessageButtonTitle);
            
        // Both step buttons only call the delegate. Each passes a 150 ms span to
        // ThrottledCommand.Create.
        NextStepClickCommand = ThrottledCommand.Create(() => Delegate?.OnNextStepClick(),
            TimeSpan.FromMilliseconds(150));
        PreviousStepClickCommand = ThrottledCommand.Create(() => Delegate?.OnPreviousStepClick(),
            TimeSpan.FromMilliseconds(150));
    }

    [ObservableAsProperty]
    public string AddMessageButtonTitle { get; }

    [ObservableAsProperty]
    public string AddRecipientButtonTitle { get; }

    public int? CardId { get; set; }

    public int? OrderId { get; set; }
        
    /// <summary>
    /// Also the condition under which ForCard puts the resend step first.
    /// </summary>
    public bool IsResend => OrderId.HasValue;

    [Reactive]
    public bool IsLoadingResend { get; set; }

    [Reactive]
    public bool IsLoading { get; set; }

    /// <summary>
    /// Held weakly, so this view model does not keep its delegate alive.
    /// </summary>
    [JsonIgnore]
    private WeakReference<IPostcardViewModelDelegate> _weakDelegate;

    [JsonIgnore]
    public IPostcardViewModelDelegate Delegate
    {
        get
        {
            // Null when no delegate was set or it was collected, and every ?. call below then does
            // nothing.
            IPostcardViewModelDelegate @delegate = null;
            _weakDelegate?.TryGetTarget(out @delegate);
            return @delegate;
        }
        set { _weakDelegate = new WeakReference<IPostcardViewModelDelegate>(value); }
    }

    /// <summary>
    /// In the constructor, each change (including the initial value) is passed to
    /// Delegate.OnChangeMessageAsync. The call sits inside a Select that only runs because of the
    /// trailing Subscribe, and the returned task is not awaited.
    /// </summary>
    [JsonIgnore]
    [Reactive]
    public string Message { get; set; }

    /// <summary>
    /// Each change is forwarded to Delegate.OnChangeRecipientsAsync and also drives HasRecipient,
    /// FormattedAddress and AddRecipientButtonTitle.
    /// </summary>
    [Reactive]
    public List<RecipientItemViewModel> Recipients { get; set; }

    private readonly ObservableAsPropertyHelper<bool> _hasRecipient;

    public bool HasRecipient => _hasRecipient.Value;
    private readonly ObservableAsPropertyHelper<string> _formattedAddress;

    public string FormattedAddress => _formattedAddress.Value;

    [Reactive]
    public bool HasVideo { get; set; } = false;

    [Reactive]
    public bool IsEditing { get; set; }

    /// <summary>
    /// Each change is forwarded to Delegate.OnChangeFontSettingsAsync in the same way as Message.
    /// </summary>
    [Reactive]
    public FontSettings FontSettings { get; set; }

    private string _transformsState;
    [JsonIgnore]
    public string TransformsState
    {
        get { return _transformsState; }
        set {
            // Assigning an equal value returns here, so the delegate is told only about real
            // changes. It hears of the change before the field is updated and observers are
            // notified.
            if (_transformsState == value) return;
            Delegate.OnTransformsChange(value);
            this.RaiseAndSetIfChanged(ref _transformsState, value);
        }
    }
        
    public ReactiveCommand<Unit, Unit> NextStepClickCommand { get; private set; }
    public ReactiveCommand<Unit, Unit> PreviousStepClickCommand { get; private set; }
    

    public ReactiveCommand<Unit, Unit> EditMessageClickCommand => ReactiveCommand.Create(() =>
        Delegate?.OnMessageClick());
        
    public ReactiveCommand<Unit,Unit> EditRecipientClickCommand => ReactiveCommand.Create(() =>
        Delegate?.OnRecipientsClick());
        
    /// <summary>
    /// With no delegate, the task-based commands complete at once with Task.CompletedTask.
    /// </summary>
    public ReactiveCommand<Unit,Unit> SendCardClickCommand => ReactiveCommand.CreateFromTask(() => Delegate?.OnSendCardClickAsync() ?? Task.CompletedTask);
        
    public ReactiveCommand<Unit,Unit> PlayVideoClickCommand => ReactiveCommand.CreateFromTask(() => Delegate?.OnPlayVideoCommandClickAsync() ?? Task.CompletedTask);
        
    public ReactiveCommand<Unit, Unit> BackClickCommand => ReactiveCommand.Create(() => Delegate?.OnBackClick());

    /// <summary>
    /// The target view and the filter arrive together as one tuple argument.
    /// </summary>
    public ReactiveCommand<Tuple<IPhotoEditorView, ImageFilterTransform>,Unit> FilterCommand =>
        ReactiveCommand.Create<Tuple<IPhotoEditorView, ImageFilterTransform>>(tuple => Delegate?.OnApplyFilter(tuple.Item1, tuple.Item2));
        
    public ReactiveCommand<DrawImageOvelayTransform, Unit> OverlayCommand => ReactiveCommand.Create<DrawImageOvelayTransform>(drawImageOvelayTransform =>
        Delegate?.OnApplyOverlay(drawImageOvelayTransform));
        
    public ReactiveCommand<DrawTextTransform, Unit> TextCommand => ReactiveCommand.Create<DrawTextTransform>(drawTextTransform =>
        Delegate?.OnApplyText(drawTextTransform));
    
    public ReactiveCommand<DrawImageTransform, Unit> StickersCommand => ReactiveCommand.Create<DrawImageTransform>(drawImageTransfrom =>
        Delegate?.OnApplyStickers(drawImageTransfrom));
        
    /// <summary>
    /// Always passes Step.Verso to the delegate.
    /// </summary>
    public ReactiveCommand<Unit, Unit> WantAddVideoCommand => ReactiveCommand.Create(() =>
        Delegate?.OnWantAddOrEditVideoClick(Step.Verso));

    public ReactiveCommand<Unit, Unit> ProposeToAddVideoCommand => ReactiveCommand.Create(() =>
        Delegate?.OnProposeToAddVideo());

    public ReactiveCommand<Unit, Unit> WantDeleteVideoCommand => ReactiveCommand.CreateFromTask(() =>
        Delegate?.OnDeleteVideoClickAsync() ?? Task.CompletedTask);
        
    /// <summary>
    /// The list order fixes where each child's pages sit in the flat VirtualIndex range.
    /// </summary>
    public List<BaseChildPostcardViewModel> Children { get; }

    private readonly ObservableAsPropertyHelper<int> _currentChildIndex;
    [JsonIgnore]
    public int CurrentChildIndex => _currentChildIndex.Value;
        
    private readonly ObservableAsPropertyHelper<BaseChildPostcardViewModel> _currentChild;
    [JsonIgnore]
    public BaseChildPostcardViewModel CurrentChild => _currentChild.Value;
        
    private readonly ObservableAsPropertyHelper<int> _currentChildInnerIndex;
    [JsonIgnore]
    public int CurrentChildInnerIndex => _currentChildInnerIndex.Value;
        
    private readonly ObservableAsPropertyHelper<Step> _currentStep;
    [JsonIgnore]
    public Step CurrentStep => _currentStep.Value;
        
    /// <summary>
    /// Verso maps to Page.Verso, and Video, Layout, Photo, Customization and Resend map to
    /// Page.Recto. Any other step makes the mapping throw ArgumentOutOfRangeException.
    /// </summary>
    private readonly ObservableAsPropertyHelper<Page> _currentPage;
    [JsonIgnore]
    public Page CurrentPage => _currentPage.Value;
        
    /// <summary>
    /// Sum of every child's InnerStepCount, kept current by CombineLatest. It changes, for example,
    /// when the photo step recounts its slots.
    /// </summary>
    private readonly ObservableAsPropertyHelper<int> _stepsCount;
    public int StepsCount => _stepsCount.Value;
        
    /// <summary>
    /// Flat page position across all children. Setting it drives the child mapping in the
    /// constructor.
    /// </summary>
    [Reactive]
    public int VirtualIndex { get; set; }

    public BaseChildPostcardViewModel GetChildAt(int virtualIndex)
        => Children[GetChildPositionAt(virtualIndex)];

    /// <summary>
    /// The default of -1 means "use CurrentChildIndex", which is a child position used here as the
    /// virtual index. It returns 0 for a child with no inner steps, and otherwise the virtual index
    /// minus the child's position.
    /// </summary>
    public int GetInnerChildIndex(int virtualIndex = -1)
    {
        if (virtualIndex == -1)
        {
            virtualIndex = CurrentChildIndex;
        }
            
        if (GetChildAt(virtualIndex).InnerStepCount == 0)
            return 0;
                
        var innerChildPosition = GetChildPositionAt(virtualIndex);
        return virtualIndex - innerChildPosition;
    }
        
    /// <summary>
    /// Walks the children, stopping when i plus the extra pages seen so far equals virtualIndex, or
    /// when the current child's pages reach past it. With counts [1,1,4,1,1], index 3 returns 2.
    /// Index 6 passes child 2, which adds 3 extra pages, and returns 3.
    /// </summary>
    public int GetChildPositionAt(int virtualIndex)
    {
        // Find child index from virtual step index
        var i = 0;
        var accumulatedCount = 0;
        foreach (var child in Children)
        {
            if (i + accumulatedCount == virtualIndex)
            {
                break;
            }

            var count = child.InnerStepCount;
            if (i + count > virtualIndex)
            {
                break;
            }
            if (count > 0)
                accumulatedCount += count - 1;
            i++;
        }
        return i;
    }
        
    /// <summary>
    /// Searches from the end, so the last child with that step wins, and -1 means no such child.
    /// </summary>
    public int GetChildPositionForStep(Step step)
    {
        for (int i = Children.Count - 1; i >= 0; i--)
        {
            var child = Children[i];    
            if (child.Step == step)
            {
                return i;
            }
        }
        return -1;
    }
        
    /// <summary>
    /// Moves to innerIndex within that child. For example, with counts [1,1,4] and step at position
    /// 2, innerIndex 1 sets VirtualIndex to 3. An unknown step leaves the position unchanged.
    /// </summary>
    public void SetChild(Step step, int innerIndex = 0)
    {
        var childIndex = GetChildPositionForStep(step);
        if (childIndex == -1)
            return;
            
        var offSet = Children.Take(childIndex).Sum(c => c.InnerStepCount);
        VirtualIndex = offSet + innerIndex;
    }

    /// <summary>
    /// Every child's index is reset before the move, and the newly current child is entered from
    /// its start. Without a photo child, Take(-1) yields nothing, so the offset is 0.
    /// </summary>
    public void SetCurrentPhoto(int innerIndex)
    {
        var photoIndex = GetChildPositionForStep(Step.Photo);
        var count = Children.Take(photoIndex).ToList();
        var offset = count.Select(c => c.InnerStepCount).Sum();
        
        Children.ForEach(c => c.ResetIndex());
        VirtualIndex = offset + innerIndex;
        CurrentChild.EnterFromStart();
    }

    public void SetCurrentPosition(int virtualIndex)
    {
        VirtualIndex = virtualIndex;
        Children.ForEach(c => c.ResetIndex());
        CurrentChild.EnterFromStart();
    }

    /// <summary>
    /// A video child is told which step it was reached from before navigation moves to that child's
    /// first page.
    /// </summary>
    public void GoToStep(Step step, Step fromStep)
    {
        var childPosition = GetChildPositionForStep(step);
            
        if(GetChildAt(childPosition) is PostcardVideoViewModel postcardVideoViewModel)
            postcardVideoViewModel.FromStep = fromStep;
                
        SetCurrentPosition(Children.Take(childPosition).Sum(c => c.InnerStepCount));
    }

    private readonly ObservableAsPropertyHelper<bool> _canGoNext;

    public bool CanGoNext => _canGoNext.Value;
        
    /// <summary>
    /// The current child picks the offset first. Its zero result means it is at its edge, and only
    /// then is the next child entered from its start.
    /// </summary>
    public bool Next()
    {
        var i = CurrentChildIndex;
        var res = Children[i].Next();
        if (res != 0)
        {
            VirtualIndex += res;
            return true;
        }
            
        if(CurrentChildIndex == Children.Count - 1) return false;

        // Arriving at Verso runs the propose-video command, which forwards to
        // Delegate.OnProposeToAddVideo.
        if (Children[CurrentChildIndex + 1].Step == Step.Verso)
        {
            ProposeToAddVideoCommand.Execute().Subscribe();
        }
            
        VirtualIndex++;
        CurrentChild.EnterFromStart();
        return true;
    }
        
    /// <summary>
    /// Plain getter with no change notification; it is read from CurrentStep at access time.
    /// </summary>
    public string NextTitle
    {
        get
        {
            if (CurrentStep == Step.Customization)
            {
                return LocalizedModel.Verso;
            }
            return LocalizedModel.NextStep;
        }
    }

    public string PreviousTitle
    {
        get
        {
            if (CurrentStep == Step.Verso)
            {
                return LocalizedModel.Recto;
            }
            return LocalizedModel.PreviousStep;
        }
    }
        
    private readonly ObservableAsPropertyHelper<bool> _canGoPrevious;
        
    public bool CanGoPrevious => _canGoPrevious.Value;

    /// <summary>
    /// Mirrors Next: the child moves back within itself first, and the previous child is entered
    /// from its end.
    /// </summary>
    public bool Previous()
    {
        var res = Children[CurrentChildIndex].Previous();
        if (res != 0)
        {
            VirtualIndex -= res;
            return true;
        }
            
        if (CurrentChildIndex == 0) return false;
        VirtualIndex -= 1;
        CurrentChild.EnterFromEnd();
        return true;
    }

    /// <summary>
    /// Hands the same editor view to every child.
    /// </summary>
    public void PhotoEditorViewChanged(IPhotoEditorView photoEditorView)
    {
        Children.ForEach(c => c.PhotoEditorView = photoEditorView);
    }

    /// <summary>
    /// Builds the children in this order: Resend (only when orderId is given), Video, Layout,
    /// Photo, Customization, Verso. MultiPhoto sets 4 photos and jumps straight to Default, so
    /// isPhoto stays false for it. Photo sets only isPhoto. Default, WithoutVideo and Video get 0
    /// photos, and an undefined enum value throws.
    /// </summary>
    public static PostcardViewModel ForCard(
        PostcardCardType cardType = PostcardCardType.Default,
        int? cardId = null, 
        int? orderId = null)
    {
        var children = new List<BaseChildPostcardViewModel>();
            
        if (orderId.HasValue)
            children.Add(new PostcardResendViewModel());
        children.Add(new PostcardVideoViewModel());
            
        var photos = 0;
        var isPhoto = false;
            
        switch (cardType)
        {
            case PostcardCardType.MultiPhoto:
                photos = 4;
                goto case PostcardCardType.Default;
            case PostcardCardType.Photo:
                isPhoto = true;
                goto case PostcardCardType.Default;
            case PostcardCardType.Default:
            case PostcardCardType.WithoutVideo:
            case PostcardCardType.Video:
                children.AddRange(
                    new BaseChildPostcardViewModel[]
                    {
                        new PostcardLayoutViewModel(photos, isPhoto), 
                        new PostcardPhotoViewModel(),
                        new PostcardCustomizationCardViewModel(), 
                        new PostcardVersoViewModel()
                    }
                );
                return new PostcardViewModel(cardId, children) {OrderId = orderId};
            default:
                throw new ArgumentOutOfRangeException(nameof(cardType), cardType, null);
        }
    }
        
    private readonly ObservableAsPropertyHelper<string> _title;

    public string Title => _title.Value;

    /// <summary>
    /// Enters whichever child the current VirtualIndex maps to, from its first page.
    /// </summary>
    public void StartNavigation()
    {
        CurrentChild.EnterFromStart();
    }

    /// <summary>
    /// Receives the Recipients value as it is, null included, and returns the service's formatted
    /// string.
    /// </summary>
    private string FormatAddressFromRecipients(List<RecipientItemViewModel> recipients) =>
        AddressFormatterService.GetFormattedAddress(recipients);
}
