/*
 * Shows the cards that are ready to send as a selectable list and reports the chosen ids to a
 * weakly held delegate. The constructor only registers an activation block. On each activation, a
 * fresh source list is created and bound to Cards on the main thread. Card clicks are wired to
 * toggle selection, selection changes drive the title and send flag, and the cards are fetched
 * last. Everything created there is disposed on deactivation.
 */
using System.Collections.ObjectModel;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Postcard.Mobile.Client.Sydatia.Core.Delegate;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.History;
using DynamicData;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.History
{
    public class ReadyToSendViewModel 
        : BaseRxViewModelLocalized<ReadyToSendLocalizedModel>, IActivatableViewModel
    {

        #region PRIVATE_FIELDS

        private WeakReference<IReadyToSendViewModelDelegate> _weakDelegate;

        private SourceList<CardItemViewModel>
            _cardsSource;

        private ReadOnlyObservableCollection<CardItemViewModel>
            _cards;

        #endregion

        #region PUBLIC_PROPERTIES

        public IReadyToSendViewModelDelegate Delegate
        {
            private get
            {
                IReadyToSendViewModelDelegate @delegate = null;
                _weakDelegate?.TryGetTarget(out @delegate);
                return @delegate;
            }
            set => _weakDelegate = new WeakReference<IReadyToSendViewModelDelegate>(value);
        }

        /// <summary>
        /// Reads _cardsSource at call time, so it works only after activation has created the list;
        /// each read opens a new Connect stream.
        /// </summary>
        private IObservable<IChangeSet<CardItemViewModel>> CardsOperations => 
            _cardsSource.Connect();

        /// <summary>
        /// Stays null until activation binds it through Bind(out _cards).
        /// </summary>
        public ReadOnlyObservableCollection<CardItemViewModel> Cards { 
            get => _cards; 
            set => _cards = value;
        }
        
        [Reactive]
        public bool HasIdsToSend { get; set; }

        [Reactive]
        public string Title { get; set; }

        #endregion

        #region VIEW_MODEL_ACTIVATOR

        public ViewModelActivator Activator { get; } = 
            new ViewModelActivator();
        
        #endregion
        
        #region COMMANDS

        /// <summary>
        /// If the delegate is missing or returns no task, the list is left unchanged. Clear and
        /// AddRange run inside one Edit, so subscribers get a single change set that replaces the
        /// old contents.
        /// </summary>
        private ReactiveCommand<Unit, Unit> FetchAllCards =>
            ReactiveCommand.CreateFromTask(async () =>
                {
                    var fetchTask = Delegate?.GetAllCardsReadyToSendAsync();
                    if (fetchTask == null)
                        return;
                    var cards = await fetchTask;

                    var items = cards;
                    _cardsSource.Edit(innerList =>
                    {
                        innerList.Clear();
                        innerList.AddRange(items);
                    });
                }
            );

        /// <summary>
        /// Collects the ids of the selected cards in their current list order.
        /// </summary>
        public ReactiveCommand<Unit, Unit> SendCardsCommand =>
            ReactiveCommand.Create(() =>
                {
                    var selectedIds = 
                        Cards.Where(c => c.Selected)
                            .Select(c => c.Id).ToList();

                    Delegate.OnSendCards(this, selectedIds);
                }
            );

        #endregion
        public ReadyToSendViewModel()
        {
            ConfigureReactive();
            // WhenActivated has only been registered at this point, so this sets the initial title
            // before any cards exist.
            Title = LocalizedModel.NoCardSelected;
        }
        
        private void ConfigureReactive()
        {
            this.WhenActivated(disposeBag =>
            {
                _cardsSource = new SourceList<CardItemViewModel>()
                    .DisposeWith(disposeBag);

                // Changes are moved to the main-thread scheduler before Bind, so the bound
                // collection is updated on the UI thread. DisposeMany disposes items as they are
                // removed or when the subscription ends.
                CardsOperations
                    .SubscribeOn(RxApp.TaskpoolScheduler)
                    .ObserveOn(RxApp.MainThreadScheduler)
                    .Bind(out _cards)
                    .DisposeMany()
                    .Subscribe().DisposeWith(disposeBag);
                
                // MergeMany turns each card's Click emission into that card, and the handler flips
                // its Selected flag.
                CardsOperations
                    .AutoRefreshOnObservable(
                        item => item.Click
                    )
                    .MergeMany(x => x.Click.Select(_ => x))
                    .Subscribe(card =>
                    {
                        card.Selected = !card.Selected;
                    }).DisposeWith(disposeBag);

                // The count is taken over the bound Cards, not the changed item. Zero gives
                // NoCardSelected, one formats OneCardSelected with 1, and three formats
                // MultipleCardsSelected with 3.
                CardsOperations
                    .WhenPropertyChanged(c => c.Selected)
                    .Subscribe(p =>
                    {
                        var selected = Cards.Count(c => c.Selected);

                        switch (selected)
                        {
                            case 0:
                                Title = LocalizedModel.NoCardSelected;
                                break;
                            case 1:
                                Title = string.Format(LocalizedModel.OneCardSelected, selected);
                                break;
                            default:
                                Title = string.Format(LocalizedModel.MultipleCardsSelected, selected);
                                break;
                        }

                        HasIdsToSend = selected > 0;
                    }).DisposeWith(disposeBag);  
                
                // Runs after the subscriptions above so the loaded cards reach them. Execute is
                // cold, so Subscribe starts it, and the disposable ends it on deactivation.
                FetchAllCards.Execute().Subscribe()
                    .DisposeWith(disposeBag);
            });
        }
    }
    
}
