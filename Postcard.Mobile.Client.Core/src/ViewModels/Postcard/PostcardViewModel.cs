/*
 * Coordinates the multi-step card editor, which is made of child step view models. A single
 * VirtualIndex runs across the inner steps of all children. Reactive pipelines built in the
 * constructor derive from it the current child, inner index, page, step, title and navigation
 * flags, and push the inner index into each child. Next and Previous first ask the current child
 * how far to move before stepping to a neighbouring child. Message, font, recipient and transform
 * changes are forwarded to a weakly held delegate, and the factory methods fix the order of
 * children for each editing mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using Quaritro.Xamarin.CrossPlatform;
using Quaritro.Xamarin.Localize.Extensions.CrossPlatform;
using Quaritro.Xamarin.Localize.Logging.Extensions;
using Quaritro.Xamarin.PhotoEditor;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Postcard.Mobile.Client.Core.Delegate.Postcard;
using Postcard.Mobile.Client.Core.LocalizedModel.Postcard;
using Postcard.Mobile.Client.Core.Services.Interfaces;
using Postcard.Mobile.Client.Core.ViewModels.Recipients;
using Postcard.Mobile.Data.Entities.Owned;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace Postcard.Mobile.Client.Core.ViewModels.Postcard
{
    public class PostcardViewModel : BaseRxViewModelLocalized<PostcardLocalizedModel>
    {
        /// <summary>
        /// Both services are resolved from the service locator when the instance is created.
        /// </summary>
        public IPostcardAnalyticsEventService PostcardAnalyticsEventService { get; } = ServiceLocator.Current.GetService<IPostcardAnalyticsEventService>();
        IAddressFormatterService AddressFormatterService { get; } = ServiceLocator.Current.GetService<IAddressFormatterService>();

        public PostcardViewModel(int? cardId, List<BaseChildPostcardViewModel> children)
        {
            this.CardId = cardId;
            this.Children = children;
            // Children get their Parent before any pipeline is built, since child titles and
            // commands read Parent.
            this.Children.ForEach(c => c.Parent = this);

            // StepsCount is the live sum of every child's InnerStepCount and updates whenever any
            // child's count changes.
            _stepsCount = this
            .Children
            .Select(c => c.WhenAnyValue(x => x.InnerStepCount))
                .CombineLatest(counts => counts.Sum())
                .ToProperty(this, nameof(StepsCount));

            // Maps VirtualIndex to a child and an inner index by subtracting each child's count in
            // order. Counts [1,1,3,1,1] with VirtualIndex 3 give child 2, inner index 1. Children
            // with no inner steps are passed over, and an index beyond the total falls back to
            // child 0, inner index 0.
            var slideIndexes = this
            .WhenAnyValue(vm => vm.VirtualIndex, vm => vm.StepsCount, (i, c) => new { CurrentIndex = i, StepsCount = c })
            .Select(x =>
            {
                var currentIndex = x.CurrentIndex;

                for (int i = 0; i < Children.Count; i++)
                {
                    var child = Children[i];
                    var count = child.InnerStepCount;
                    if (currentIndex < count)
                    {
                        return new { VirtualIndex = x.CurrentIndex, ChildIndex = i, ChildInnerIndex = currentIndex };
                    }
                    else
                    {
                        currentIndex -= count;
                    }
                }

                return new { VirtualIndex = 0, ChildIndex = 0, ChildInnerIndex = 0 };
            })
            .Publish();

            // Only the current child gets a CurrentIndex; every other child gets null, which marks
            // it inactive.
            slideIndexes.Subscribe(x =>
            {
                for (int i = 0; i < children.Count; i++)
                {
                    var child = children[i];
                    child.CurrentIndex = x.ChildIndex == i ? x.ChildInnerIndex : (int?)null;
                }
            });

            _currentChildIndex = slideIndexes
            .Select(i => i.ChildIndex)
            .ToProperty(this, nameof(CurrentChildIndex));

            _currentChildInnerIndex = slideIndexes
            .Select(i => i.ChildInnerIndex)
            .ToProperty(this, nameof(CurrentChildInnerIndex));

            // Connect is called after all three subscribers are attached, so each of them receives
            // the first mapping.
            slideIndexes.Connect();

            _currentChild = this.WhenAnyValue(vm => vm
                .CurrentChildIndex)
                .Select(i => Children[i])
                .ToProperty(this, nameof(CurrentChild));

            // Verso is the only step shown on the back page, and an unknown step throws.
            _currentPage = this.WhenAnyValue(vm => vm
                .CurrentChildIndex)
                .Select(i =>
                    {
                        var step = Children[i].Step;
                        switch (step)
                        {
                            case Step.Video:
                            case Step.Layout:
                            case Step.Photo:
                            case Step.Customization:
                            case Step.Resend:
                                return Page.Recto;
                            case Step.Verso:
                                return Page.Verso;
                            default:
                                throw new ArgumentOutOfRangeException();
                        }
                    }
                )
                .ToProperty(this, nameof(CurrentPage));

            _currentStep = this.WhenAnyValue(vm => vm
                .CurrentChildIndex)
                .Select(i => Children[i].Step)
                .ToProperty(this, nameof(CurrentStep));

            // Each change is handed to the delegate as it happens, when one is set.
            this.WhenAnyValue(vm => vm.Message).Select(m => this.Delegate?.OnChangeMessageAsync(m)).Subscribe();
            this.WhenAnyValue(vm => vm.FontSettings).Select(fs => this.Delegate?.OnChangeFontSettingsAsync(fs)).Subscribe();
            this.WhenAnyValue(vm => vm.Recipients).Select(r => this.Delegate?.OnChangeRecipientsAsync(r)).Subscribe();

            // Going back is blocked on the first child and when the previous child is Resend or
            // Video. These checks use child positions, not VirtualIndex.
            _canGoPrevious = this.WhenAnyValue(vm => vm
                .CurrentChildIndex, vm => vm.Children, (i, c) => new { CurrentIndex = i, Children = c })
                .Select(x =>
                {
                    if (x.CurrentIndex == 0 || x.Children[x.CurrentIndex - 1].Step == Step.Resend|| x.Children[x.CurrentIndex - 1].Step == Step.Video)
                    {
                        return false;
                    }

                    return true;
                })
                .ToProperty(this, nameof(CanGoPrevious));

            // Going forward is blocked on the last child and on the Verso and Resend steps.
            _canGoNext = this.WhenAnyValue(vm => vm
                .CurrentChildIndex, vm => vm.StepsCount, (i, c) => new { CurrentIndex = i, StepsCount = c })
                .Select(x =>
                {
                    var currentIndex = x.CurrentIndex;

                    if (currentIndex >= Children.Count - 1)
                    {
                        return false;
                    }
                    else if (Children[currentIndex].Step == Step.Verso
                             || Children[currentIndex].Step == Step.Resend)
                    {
                        return false;
                    }
                    
                    return true;
                })
                .ToProperty(this, nameof(CanGoNext));

            this._title = this.WhenAnyValue(vm => vm.CurrentChild.Title).ToProperty(this, nameof(Title));

            this._hasRecipient = this
                .WhenAnyValue(vm => vm.Recipients)
                .Select(r => r?.Any() == true)
                .ToProperty(this, nameof(HasRecipient));

            this._formattedAddress = this
                .WhenAnyValue(vm => vm.Recipients)
                .Select(FormatAddressFromRecipients)
                .ToProperty(this, nameof(FormattedAddress));
            
            // Null recipient lists are filtered out, so the button title keeps its last value
            // until a list is assigned. An empty list shows the add label.
            this.WhenAnyValue(vm => vm.Recipients)
                .WhereNotNull()
                .Select(r => r.Count)
                .Select(c => c > 0 ? this.LocalizedModel.ModifyAddressLabel : this.LocalizedModel.AddAddressLabel)
                .ToPropertyEx(this, vm => vm.AddRecipientButtonTitle);
            
            // A null or whitespace message shows the add label; any other message shows the modify
            // label.
            this.WhenAnyValue(vm => vm.Message)
                .Select(string.IsNullOrWhiteSpace)
                .Select(emptyOrNull => emptyOrNull ? this.LocalizedModel.AddMessageLabel : this.LocalizedModel.ModifyMessageLabel)
                .ToPropertyEx(this, vm => vm.AddMessageButtonTitle);
        }

        [ObservableAsProperty]
        public string AddMessageButtonTitle { get; }
        
        [ObservableAsProperty]
        public string AddRecipientButtonTitle { get; }

        public int? CardId { get; set; }
        
        public int? OrderId { get; set; }

        public bool IsResend => OrderId.HasValue;
        
        [Reactive]
        public bool IsLoadingResend { get; set; }
        
        [Reactive]
        public bool IsLoading { get; set; }

        /// <summary>
        /// Held through a weak reference, so reads return null when the delegate is unset or has
        /// been collected.
        /// </summary>
        [JsonIgnore]
        public IPostcardViewModelDelegate Delegate
        {
            get
            {
                IPostcardViewModelDelegate result = null;
                _weakDelegate?.TryGetTarget(out result);
                return result;
            }
            set => _weakDelegate = new WeakReference<IPostcardViewModelDelegate>(value);
        }

        [JsonIgnore]
        private WeakReference<IPostcardViewModelDelegate> _weakDelegate;

        [Reactive]
        [JsonIgnore]
        public string Message { get; set; }

        [Reactive]
        public List<RecipientItemViewModel> Recipients { get; set; }

        private readonly ObservableAsPropertyHelper<bool> _hasRecipient;
        public bool HasRecipient => _hasRecipient.Value;

        private readonly ObservableAsPropertyHelper<string> _formattedAddress;
        public string FormattedAddress => _formattedAddress.Value;

        #region FontSettings

        [Reactive]
        public bool HasVideo { get; set; }

        [Reactive]
        public bool IsEditing { get; set; }

        [Reactive]
        public FontSettings FontSettings { get; set; }

        #endregion

        #region Transforms State

        private string _transformsState;
        [JsonIgnore]
        public string TransformsState
        {
            get => _transformsState;
            // The delegate receives the new state before the property changes, and only when the
            // value differs.
            set
            {
                if (_transformsState != value)
                {
                    this.Delegate?.OnTransformsChange(value);
                    this.RaiseAndSetIfChanged(ref _transformsState, value);
                }
            }
        }

        #endregion

        #region Command Methods

        public ReactiveCommand<Unit, Unit> NextStepClickCommand => ReactiveCommand.Create(() =>
        {
            Delegate?.OnNextStepClick();
        });

        public ReactiveCommand<Unit, Unit> PreviousStepClickCommand => ReactiveCommand.Create(() =>
        {
            Delegate?.OnPreviousStepClick();
        });

        public ReactiveCommand<Unit, Unit> EditMessageClickCommand => ReactiveCommand.Create(() =>
        {
            Delegate?.OnMessageClick();
        });
        
        public ReactiveCommand<Unit, Unit> EditRecipientClickCommand => ReactiveCommand.Create(() =>
        {
            Delegate?.OnRecipientsClick();
        });

        public ReactiveCommand<Unit, Unit> SendCardClickCommand => ReactiveCommand.CreateFromTask(() =>
            {
                return Delegate?.OnSendCardClickAsync();
            }
        );

        public ReactiveCommand<Unit, Unit> PlayVideoClickCommand => ReactiveCommand.CreateFromTask(() =>
        {
            return Delegate?.OnPlayVideoCommandClickAsync();
            }
        );

        public ReactiveCommand<Unit, Unit> BackClickCommand => ReactiveCommand.Create(() =>
        {
            Delegate?.OnBackClick();
        });

        public ReactiveCommand<Tuple<IPhotoEditorView, ImageFilterTransform>, Unit> FilterCommand => ReactiveCommand.Create<Tuple<IPhotoEditorView, ImageFilterTransform>>((tuple) =>
        {
            Delegate?.OnApplyFilter(tuple.Item1, tuple.Item2);
        });


        public ReactiveCommand<DrawImageOvelayTransform, Unit> OverlayCommand => ReactiveCommand.Create<DrawImageOvelayTransform>((DrawImageOvelayTransform drawImageOvelayTransform) =>
        {
            Delegate?.OnApplyOverlay(drawImageOvelayTransform);
        });

        public ReactiveCommand<DrawTextTransform, Unit> TextCommand => ReactiveCommand.Create<DrawTextTransform>((DrawTextTransform drawTextTransform) =>
            {
                Delegate?.OnApplyText(drawTextTransform);
            }
        );

        public ReactiveCommand<DrawImageTransform, Unit> StickersCommand => ReactiveCommand.Create<DrawImageTransform>((DrawImageTransform drawImageTransfrom) =>
            {
                Delegate?.OnApplyStickers(drawImageTransfrom);
            }
        );

        public ReactiveCommand<Unit, Unit> WantAddVideoCommand => ReactiveCommand.Create(() =>
        {
            Delegate?.OnWantAddOrEditVideoClick();
        });

        public ReactiveCommand<Unit, Unit> ProposeToAddVideoCommand => ReactiveCommand.Create(() =>
        {
            Delegate?.OnProposeToAddVideo();
        });

        public ReactiveCommand<Unit, Unit> WantDeleteVideoCommand => ReactiveCommand.CreateFromTask(() =>
        {
            return Delegate?.OnDeleteVideoClickAsync();
        });
        #endregion
        
        public List<BaseChildPostcardViewModel> Children { get; }

        [JsonIgnore]
        public int CurrentChildIndex => _currentChildIndex.Value;
        private readonly ObservableAsPropertyHelper<int> _currentChildIndex;

        [JsonIgnore]
        public BaseChildPostcardViewModel CurrentChild => _currentChild.Value;
        private readonly ObservableAsPropertyHelper<BaseChildPostcardViewModel> _currentChild;

        [JsonIgnore]
        public int CurrentChildInnerIndex => _currentChildInnerIndex.Value;
        private readonly ObservableAsPropertyHelper<int> _currentChildInnerIndex;

        [JsonIgnore]
        public Step CurrentStep => _currentStep.Value;
        private readonly ObservableAsPropertyHelper<Step> _currentStep;

        [JsonIgnore]
        public Page CurrentPage => _currentPage.Value;
        private readonly ObservableAsPropertyHelper<Page> _currentPage;

        public int StepsCount => _stepsCount.Value;
        private readonly ObservableAsPropertyHelper<int> _stepsCount;

        [Reactive]
        public int VirtualIndex { get; set; }

        /// <summary>
        /// Returns the child that owns the given virtual index.
        /// </summary>
        public BaseChildPostcardViewModel GetChildAt(int virtualIndex)
        {
            return Children[GetChildPositionAt(virtualIndex)];
        }

        /// <summary>
        /// Passing -1 uses CurrentChildIndex. A child with no inner steps gives 0. With counts
        /// [1,1,3,1,1], virtual index 4 falls in child 2 and returns 4 - 2 = 2.
        /// </summary>
        public int GetInnerChildIndex(int virtualIndex = -1)
        {
            if (virtualIndex == -1)
            {
                virtualIndex = CurrentChildIndex;
            }

            if (GetChildAt(virtualIndex).InnerStepCount == 0)
            {
                return 0;
            }

            var pos = GetChildPositionAt(virtualIndex);

            return virtualIndex - pos;
        }

        /// <summary>
        /// Walks the children while last collects the extra virtual slots of earlier children, that
        /// is each count minus 1. With counts [1,1,3,1,1], index 3 stops at child 2 because 2 + 3
        /// &gt; 3, and index 5 stops at child 3 because 3 + 2 == 5.
        /// </summary>
        public int GetChildPositionAt(int virtualIndex)
        {
            var i = 0;
            var last = 0;

            foreach (var child in Children)
            {

                if (i + last == virtualIndex)
                {
                    break;
                }

                var count = child.InnerStepCount;

                if (i + count > virtualIndex)
                {
                    break;
                }

                if (count > 0)
                {
                    last += count - 1;
                }

                i++;
            }

            return i;
        }

        /// <summary>
        /// Searches from the end, so the last child with the step wins; returns -1 when no child
        /// has it.
        /// </summary>
        public int GetChildPositionForStep(Step step)
        {
            for (int i = (Children.Count - 1); i >= 0; i--)
            {

                if (Children[i].Step == step)
                {
                    return i;
                }

            }

            return -1;
        }

        /// <summary>
        /// Sets VirtualIndex to the sum of inner counts before that child plus innerIndex. An
        /// unknown step leaves the position unchanged.
        /// </summary>
        public void SetChild(Step step, int innerIndex = 0)
        {
            var index = GetChildPositionForStep(step);

            if (index == -1)
            {
                return;
            }

            var before = Children.Take(index).Sum(c => c.InnerStepCount);

            VirtualIndex = before + innerIndex;
        }

        /// <summary>
        /// Counts each earlier child with no inner steps as one slot, on top of the summed counts.
        /// Counts [0,1] before the photo child with innerIndex 1 give 1 + 1 + 1 = 3. Child indexes
        /// are reset before the move, then the new current child enters from its start.
        /// </summary>
        public void SetCurrentPhoto(int innerIndex)
        {
            var index = GetChildPositionForStep(Step.Photo);
            var before = Children.Take(index).ToList();

            var virtualIndex = before.Count(c => c.InnerStepCount == 0) + before.Select(c => c.InnerStepCount).Sum();

            Children.ForEach(c => c.ResetIndex());

            VirtualIndex = virtualIndex + innerIndex;
            CurrentChild.EnterFromStart();
        }
        
        public void SetCurrentPosition(int virtualIndex)
        {
            var innerIndex = GetInnerChildIndex(virtualIndex);
            var childIndex = GetChildPositionAt(virtualIndex);
            VirtualIndex = virtualIndex;
            
            Children.ForEach(c => c.ResetIndex());
            CurrentChild.EnterFromStart();
        }

        /// <summary>
        /// Sets the forward button label: Customization leads to the back of the card, Video skips
        /// ahead to customization, and other steps use the generic label.
        /// </summary>
        public string NextTitle
        {
            get
            {
                if (this.CurrentStep == Step.Customization)
                {
                    return this.LocalizedModel.Verso;
                }
                else if (this.CurrentStep == Step.Video)
                {
                    return this.LocalizedModel.CustomizationLabel;
                }
                else
                {
                    return this.LocalizedModel.NextStep;
                }
            }
        }

        public bool CanGoNext => this._canGoNext.Value;

        private readonly ObservableAsPropertyHelper<bool> _canGoNext;

        /// <summary>
        /// Returns false only when nothing moved, which happens on the last child when it has no
        /// further inner step.
        /// </summary>
        public bool Next()
        {
            var incStepCount = -1;

            // From Video, the move jumps straight to the first inner step of Customization. Counts
            // [1,1,3,1,1] at VirtualIndex 0 give 5 - 0 = 5, skipping layout and photo. Without a
            // Customization child the increment is 0, and the move falls through to the next
            // child.
            if (this.Children[this.CurrentChildIndex].Step == Step.Video)
            {
                var customizationIndex = this.GetChildPositionForStep(Step.Customization);
                incStepCount = customizationIndex == -1
                    ? 0
                    : this.Children.Take(customizationIndex).Sum(c => c.InnerStepCount) - this.VirtualIndex;
            }
            else
            {
                incStepCount = this.Children[this.CurrentChildIndex].Next();
            }

            // A nonzero answer keeps the move inside the child's inner steps or makes a direct
            // jump, so the child-change handling below does not run.
            if (incStepCount != 0)
            {
                this.VirtualIndex += incStepCount;

                return true;
            }

            if (this.CurrentChildIndex == this.Children.Count - 1)
            {
                return false;
            }

            // Before the Verso step is entered, the delegate is asked to propose adding a video.
            if (this.Children[this.CurrentChildIndex + 1].Step == Step.Verso)
            {
                this.ProposeToAddVideoCommand.Execute().Subscribe();
            }

            // The move to the next child lands on its first inner step, and that child then enters
            // from its start.
            this.VirtualIndex++;
            CurrentChild.EnterFromStart();

            return true;
        }

        public string PreviousTitle
        {
            get
            {
                if (this.CurrentStep == Step.Verso)
                {
                    return this.LocalizedModel.Recto;
                }
                else
                {
                    return this.LocalizedModel.PreviousStep;
                }
            }
        }

        public bool CanGoPrevious => this._canGoPrevious.Value;

        private readonly ObservableAsPropertyHelper<bool> _canGoPrevious;

        /// <summary>
        /// Mirrors Next: the child decides first, and only from its first inner step does the index
        /// move into the previous child, which then enters from its end.
        /// </summary>
        public bool Previous()
        {
            int decStepCount = this.Children[this.CurrentChildIndex].Previous();

            if (decStepCount != 0)
            {
                VirtualIndex -= decStepCount;

                return true;
            }

            if (this.CurrentChildIndex == 0)
            {
                return false;
            }

            this.VirtualIndex--;
            CurrentChild.EnterFromEnd();

            return true;
        }

        /// <summary>
        /// Every child gets the same editor view.
        /// </summary>
        public void PhotoEditorViewChanged(IPhotoEditorView photoEditorView)
        {
            Children.ForEach(c => c.PhotoEditorView = photoEditorView);
        }
        
        /// <summary>
        /// The factories differ in layout mode, the edit flag, and whether a Resend step comes
        /// first. ForCardResend has no Layout child, and setting OrderId makes IsResend true.
        /// </summary>
        public static PostcardViewModel ForMultiPhotoCard(int? cardId = null) => new PostcardViewModel(cardId, new List<BaseChildPostcardViewModel>() {
            new PostcardVideoViewModel(),
            new PostcardLayoutViewModel(isSingle: false),
            new PostcardPhotoViewModel(),
            new PostcardCustomizationCardViewModel(),
            new PostcardVersoViewModel()
        });

        public static PostcardViewModel ForPhotoCard(int? cardId = null) => new PostcardViewModel(cardId, new List<BaseChildPostcardViewModel>() {
            new PostcardVideoViewModel(),
            new PostcardLayoutViewModel(isSingle: true),
            new PostcardPhotoViewModel(),
            new PostcardCustomizationCardViewModel(),
            new PostcardVersoViewModel()
        });

        public static PostcardViewModel ForCardEdit(int cardId) => new PostcardViewModel(cardId, new List<BaseChildPostcardViewModel>() {
            new PostcardVideoViewModel(),
            new PostcardLayoutViewModel(isSingle: false),
            new PostcardPhotoViewModel(),
            new PostcardCustomizationCardViewModel(),
            new PostcardVersoViewModel()
        }) { IsEditing = true };

        public static PostcardViewModel ForVideoEdit(int cardId) => new PostcardViewModel(cardId, new List<BaseChildPostcardViewModel>() {
            new PostcardVideoViewModel(),
            new PostcardLayoutViewModel(isSingle: false),
            new PostcardPhotoViewModel(),
            new PostcardCustomizationCardViewModel(),
            new PostcardVersoViewModel()
        }) { IsEditing = true };


        public static PostcardViewModel ForCardResend(int orderId) => new PostcardViewModel(null, new List<BaseChildPostcardViewModel>() {
            new PostcardResendViewModel(),
            new PostcardVideoViewModel(),
            new PostcardPhotoViewModel(),
            new PostcardCustomizationCardViewModel(),
            new PostcardVersoViewModel()
        })
        {
            OrderId = orderId
        };

        public string Title => this._title.Value;
        private readonly ObservableAsPropertyHelper<string> _title;

        #region Navigation

        /// <summary>
        /// Enters the current child from its start; the navigation methods do the same after each
        /// change of child.
        /// </summary>
        public void StartNavigation()
        {
            CurrentChild.EnterFromStart();
        }
        #endregion

        private string FormatAddressFromRecipients(List<RecipientItemViewModel> recipients)
        {
            return AddressFormatterService.GetFormattedAddress(recipients);
        }
    }
}
