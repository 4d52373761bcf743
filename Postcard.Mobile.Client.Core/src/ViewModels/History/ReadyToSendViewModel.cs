/*
 * Lets the user pick ready-to-send cards and send them together. On activation it creates a source
 * list and binds it to Cards on the main thread. It then toggles a card's Selected whenever that
 * card's Click fires, and recomputes Title and HasIdsToSend from the selected count. Finally it
 * loads the cards through the delegate. The source list and every subscription are disposed on
 * deactivation and recreated on the next activation. Cards is null until the first activation.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using DynamicData;
using DynamicData.Binding;
using Postcard.Mobile.Client.Core.Delegate;
using Postcard.Mobile.Client.Core.Helpers;
using Postcard.Mobile.Client.Core.LocalizedModel.History;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
// ReSharper disable MemberCanBePrivate.Global

namespace Postcard.Mobile.Client.Core.ViewModels.History
{
    public class ReadyToSendViewModel : BaseRxViewModelLocalized<ReadyToSendLocalizedModel>, IActivatableViewModel
    {
        
        /// <summary>
        /// The delegate is held weakly, so it reads as null once collected or if never set.
        /// </summary>
        private WeakReference<IReadyToSendViewModelDelegate> _weakDelegate;
        
        public IReadyToSendViewModelDelegate Delegate
        {
            private get
            {
                IReadyToSendViewModelDelegate target = null;
                _weakDelegate?.TryGetTarget(out target);
                return target;
            }
            set
            {
                _weakDelegate = new WeakReference<IReadyToSendViewModelDelegate>(value);
            }
        }

        private SourceList<CardItemViewModel> _cardsSource;

        /// <summary>
        /// Each read calls Connect, giving an independent change-set stream over the current
        /// _cardsSource; the three pipelines below each connect separately.
        /// </summary>
        private IObservable<IChangeSet<CardItemViewModel>> CardsOperations => _cardsSource.Connect();

        private ReadOnlyObservableCollection<CardItemViewModel> _cards;
        public ReadOnlyObservableCollection<CardItemViewModel> Cards
        {
            get => _cards;
            set => _cards = value;
        }

        [Reactive]
        public bool HasIdsToSend { get; set; }

        public ViewModelActivator Activator { get; } = new ViewModelActivator();
        
        public ReadyToSendViewModel()
        {
            ConfigureReactive();
            // Title starts at the no-selection text before any activation.
            Title = LocalizedModel.NoCardSelected;
        }

        private void ConfigureReactive()
        {
            this.WhenActivated(disposeBag =>
            {
                _cardsSource = new SourceList<CardItemViewModel>().DisposeWith(disposeBag);

                // Changes reach Cards on the main scheduler. DisposeMany disposes items as they
                // are removed from the list.
                CardsOperations
                    .SubscribeOn(RxApp.TaskpoolScheduler)
                    .ObserveOn(RxApp.MainThreadScheduler)
                    .Bind(out _cards)
                    .DisposeMany()
                    .Subscribe()
                    .DisposeWith(disposeBag);

                // AutoRefreshOnObservable re-emits a card when its Click fires. MergeMany maps
                // each Click result back to its card, so the handler flips that card's Selected.
                CardsOperations
                    .AutoRefreshOnObservable(item => item.Click)
                    .MergeMany(x => x.Click.Select(_ => x))
                    .Subscribe(card => { card.Selected = !card.Selected; })
                    .DisposeWith(disposeBag);

                // On every Selected change this recounts over the whole Cards collection. For
                // example, selecting a third card gives 3 and the MultipleCardsSelected text with
                // {0} = 3; the one-card format also receives the count.
                CardsOperations
                    .WhenPropertyChanged(c => c.Selected)
                    .Subscribe(p =>
                    {
                        var selectedCount = Cards.Count(c => c.Selected);
                        
                        switch (selectedCount)
                        {
                            case 0:
                                Title = LocalizedModel.NoCardSelected;
                                break;
                            
                            case 1:
                                Title = string.Format(LocalizedModel.OneCardSelected, selectedCount);
                                break;
                            
                            default:
                                Title = string.Format(LocalizedModel.MultipleCardsSelected, selectedCount);
                                break;
                        }

                        HasIdsToSend = selectedCount > 0;
                    })
                    .DisposeWith(disposeBag);

                // This runs on each activation, replacing the list contents with the delegate's
                // current cards.
                FetchAllCards.Execute().Subscribe().DisposeWith(disposeBag);
            });
        }

        /// <summary>
        /// This returns without change when there is no delegate or it yields null. Otherwise it
        /// runs Clear and then AddRange inside one Edit, so subscribers receive them as a single
        /// change set.
        /// </summary>
        private ReactiveCommand<Unit, Unit> FetchAllCards => ReactiveCommand.CreateFromTask(async () =>
        {
            var cardReadyToSends =
                await (Delegate?.GetAllCardsReadyToSendAsync() ?? Task.FromResult<List<CardItemViewModel>>(null));
            if (cardReadyToSends == null)
            {
                return;
            }
            _cardsSource.Edit(innerList =>
            {
                innerList.Clear();
                innerList.AddRange(cardReadyToSends);
            });
        });

        /// <summary>
        /// Collects the ids of selected cards in Cards order and passes them, with this view model,
        /// to the delegate, which must be set.
        /// </summary>
        public ReactiveCommand<Unit, Unit> SendCardsCommand =>
            ReactiveCommand.Create(() =>
            {
                List<int> cardIDsToSend =
                    Cards.Where(c => c.Selected)
                        .Select(c => c.Id)
                        .ToList();
                Delegate.OnSendCards(this, cardIDsToSend);
            });

        [Reactive]
        public string Title { get; set; }
    }
}
