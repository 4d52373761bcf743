/*
 * Backs the sent-card history list, which is split into a pending section and a sent section. Card
 * clicks arrive as an id plus an action. Most actions are passed on to a weakly held delegate, and
 * the edit action also clears the card's stored thumbnail through the folder service. The Sections
 * list is filled by other code, and the pending and sent accessors assume it holds exactly those
 * two sections in that order.
 */
using System.Reactive;
using Postcard.Mobile.Client.Sydatia.Core.Delegate;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.History
{
    public class CardsHistoryViewModel : BaseRxViewModel
    {
        #region PRIVATE_FIELDS

        private ICardFolderService CardFolderService;
        /// <summary>
        /// A weak reference means the delegate object stays owned elsewhere; the getter yields null
        /// if it was never set or has been collected.
        /// </summary>
        private WeakReference<IHistoryViewModelDelegate> _weakDelegate;
        public List<CardItemSectionViewModel> Sections;

        #endregion

        #region PUBLIC

        public IHistoryViewModelDelegate Delegate
        {
            private get
            {
                IHistoryViewModelDelegate @delegate = null;
                _weakDelegate?.TryGetTarget(out @delegate);
                return @delegate;
            }
            set => _weakDelegate = new WeakReference<IHistoryViewModelDelegate>(value);
        }

        /// <summary>
        /// The Reactive attribute has Fody weave property-change notification into these
        /// auto-properties.
        /// </summary>
        [Reactive]
        public bool IsLoading { get; set; }

        [Reactive]
        public bool IsCardDownloading { get; set; }

        [Reactive]
        public bool HasMultipleCardsReadyToSend { get; set; }

        [Reactive]
        public string ReadyToSendMultipleCardTextLabel { get; set; }
        #endregion

        #region COMMANDS

        /// <summary>
        /// Each command here is an expression-bodied property, so every read creates a new
        /// ReactiveCommand instance.
        /// </summary>
        public ReactiveCommand<Tuple<int, CardClickAction>, Unit>
            CardClickCommand
            => ReactiveCommand.Create<Tuple<int, CardClickAction>>(data =>
                {
                    HandleCardClickAction(data.Item1, data.Item2);
                }
            );

        public ReactiveCommand<int, Unit>
            DeleteCommand
            => ReactiveCommand.CreateFromTask<int>(async id =>
                {
                    await Delegate.OnDeleteCardClickAsync(id);
                }
            );

        public ReactiveCommand<int, Unit>
            ResendCommand
            => ReactiveCommand.Create<int>(id =>
                {
                    Delegate.OnReSendCardClick(id);
                }
            );

        private ReactiveCommand<int, Unit>
            DeleteThumbnailCommand
            => ReactiveCommand.CreateFromTask<int>(async id =>
                {
                    await CardFolderService.RemoveThumbnailFilePathForCardAsync(id);
                }
            );

        #endregion

        public List<CardItemViewModel> PendingCards => Sections[0].Cards;

        public List<CardItemViewModel> SendedCards => Sections[1].Cards;

        /// <summary>
        /// Leaves the folder service and Sections unset; only the other constructor creates the
        /// empty Sections list.
        /// </summary>
        public CardsHistoryViewModel()
        {
        }

        public CardsHistoryViewModel
        (ICardFolderService cardFolderService
        )
        {
            CardFolderService = cardFolderService;

            if (Sections == null)
            {
                Sections = new List<CardItemSectionViewModel>();
            }
        }

        /// <summary>
        /// Returns an empty string for a section with no cards, otherwise its title. An index
        /// outside Sections throws from the List indexer.
        /// </summary>
        public string SectionTitle(int section)
        {
            var cardSectionViewModel = Sections[section];

            if (cardSectionViewModel.Cards.Count == 0)
            {
                return "";
            }

            return cardSectionViewModel.Title;
        }

        /// <summary>
        /// Returns true unless there are exactly two sections. With two sections it is true only
        /// when both have no cards; with three sections, for example, it returns true whatever they
        /// hold.
        /// </summary>
        public bool IsEmptyList()
        {
            var response = true;

            if (Sections.Any() && Sections.Count == 2)
            {
                response &= !Sections.ElementAt(0).Cards.Any();
                response &= !Sections.ElementAt(1).Cards.Any();
            }

            return response;
        }

        #region PRIVATE_METHODS

        /// <summary>
        /// Send and Cancel go straight to the delegate, ReSend and Delete go through their
        /// commands, and any other value throws.
        /// </summary>
        private void HandleCardClickAction(int id, CardClickAction action)
        {
            switch (action)
            {
                case CardClickAction.Edit:
                {
                    // ReactiveCommand.Execute returns a cold observable, so Subscribe is what
                    // actually starts the thumbnail removal. It is not awaited, so the edit
                    // callback runs while the removal may still be pending.
                    var _ = DeleteThumbnailCommand.Execute(id).Subscribe();
                    Delegate.OnEditCardClick(id);
                    break;
                }
                    case CardClickAction.Send:
                    Delegate.OnSendCardClick(id);
                    break;
                case CardClickAction.ReSend:
                {
                    var _ = ResendCommand.Execute(id).Subscribe();
                    break;
                }
                case CardClickAction.Delete:
                {
                    var _ = DeleteCommand.Execute(id).Subscribe();
                    break;
                }
                case CardClickAction.Cancel:
                    Delegate.OnCancelClick();
                    break;
                default: throw new ArgumentOutOfRangeException(nameof(action), action, null);
            }
        }

        #endregion
    }
}
