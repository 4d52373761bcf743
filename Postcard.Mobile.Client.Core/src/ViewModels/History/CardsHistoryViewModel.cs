/*
 * Backs the card history screen. It holds card sections and exposes reactive loading flags. Card
 * actions are turned into calls on a weakly held delegate or on the card folder service. Click
 * actions arrive as (id, action) pairs through CardClickCommand and are dispatched in
 * HandleCardClickAction. PendingCards and SendedCards read section 0 and section 1, so Sections
 * must hold both before either is read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using Postcard.Mobile.Client.Core.Delegate;
using Postcard.Mobile.Client.Core.Services.Interfaces;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace Postcard.Mobile.Client.Core.ViewModels.History
{
    public class CardsHistoryViewModel : BaseRxViewModel
    {
        
        private ICardFolderService CardFolderService;
        
        private WeakReference<IHistoryViewModelDelegate> _weakDelegate;
        /// <summary>
        /// The delegate is held weakly so this view model does not keep it alive. The getter
        /// returns null if the delegate was never set or has been collected, and the commands below
        /// call it without a null check.
        /// </summary>
        public IHistoryViewModelDelegate Delegate
        {
            private get
            {
                IHistoryViewModelDelegate target = null;
                _weakDelegate?.TryGetTarget(out target);
                return target;
            }
            set
            {
                _weakDelegate = new WeakReference<IHistoryViewModelDelegate>(value);
            }
        }

        [Reactive]
        public bool IsLoading { get; set; }

        public List<CardItemSectionViewModel> Sections;
        
        [Reactive]
        public bool IsCardDownloading { get; set; }

        [Reactive] public bool HasMultipleCardsReadyToSend { get; set; }

        [Reactive] public string ReadyToSendMultipleCardTextLabel { get; set; }

        /// <summary>
        /// These command properties are expression-bodied, so every read creates a new
        /// ReactiveCommand. The Execute().Subscribe() calls below each run a one-off instance.
        /// </summary>
        public ReactiveCommand<Tuple<int, CardClickAction>, Unit> CardClickCommand =>
            ReactiveCommand.Create<Tuple<int, CardClickAction>>(data => { HandleCardClickAction(data.Item1, data.Item2); });

        public ReactiveCommand<int, Unit> DeleteCommand => ReactiveCommand.CreateFromTask<int>(async (id) =>
        {
            await Delegate.OnDeleteCardClickAsync(id);
        });
        
        public ReactiveCommand<int, Unit> ResendCommand => ReactiveCommand.Create<int>(id =>
        {
            Delegate.OnReSendCardClick(id);
        });

        private ReactiveCommand<int, Unit> DeleteThumbnailCommand => ReactiveCommand.CreateFromTask<int>(async (id) =>
        {
            await CardFolderService.RemoveThumbnailFilePathForCardAsync(id);
        });

        //Pending
        public List<CardItemViewModel> PendingCards => Sections[0].Cards;
        
        public List<CardItemViewModel> SendedCards => Sections[1].Cards;

        public CardsHistoryViewModel()
        {
            
        }
        
        /// <summary>
        /// Only this constructor sets the folder service and creates an empty Sections list; the
        /// parameterless one leaves both null.
        /// </summary>
        public CardsHistoryViewModel(ICardFolderService cardFolderService) 
        {
            CardFolderService = cardFolderService;
            if (Sections == null)
            {
                Sections = new List<CardItemSectionViewModel>();
            }
        }

        /// <summary>
        /// This returns an empty string for a section with no cards and the section's title
        /// otherwise. For example, a section with zero cards gives "".
        /// </summary>
        public string SectionTitle(int section)
        {
            var sectionItem = Sections[section];
            return sectionItem.Cards.Count == 0 ? "" : sectionItem.Title;
        }

        /// <summary>
        /// Reports empty unless there are exactly two sections. With two, it reports empty only
        /// when both have no cards; with one or three sections it reports empty regardless.
        /// </summary>
        public bool IsEmptyList()
        {
            var isEmpty = true;
            if (Sections.Any() && Sections.Count == 2)
            {
                isEmpty &= (!Sections.ElementAt(0).Cards.Any() && !Sections.ElementAt(1).Cards.Any());
            }

            return isEmpty;
        }

        /// <summary>
        /// For Edit, the thumbnail removal is started without being awaited before the delegate is
        /// notified. An action value outside the enum's cases throws ArgumentOutOfRangeException.
        /// </summary>
        private void HandleCardClickAction(int id, CardClickAction action)
        {
            switch (action)
            {
                case CardClickAction.Edit:
                    DeleteThumbnailCommand.Execute(id).Subscribe();
                    Delegate.OnEditCardClick(id);
                    break;
                case CardClickAction.Send:
                    Delegate.OnSendCardClick(id);
                    break;
                case CardClickAction.ReSend:
                    ResendCommand.Execute(id).Subscribe();
                    break;
                case CardClickAction.Delete:
                    DeleteCommand.Execute(id).Subscribe();
                    break;
                case CardClickAction.Cancel:
                    Delegate.OnCancelClick();
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(action), action, null);
            }
        }
    }
}
