/*
 * Tab bar callbacks for clicks on cards, videos, basket, history and menu, plus a badge update
 * with the number of pending cards.
 */
using System;
namespace Postcard.Mobile.Client.Core.Delegate
{
    public interface ITabBarControllerDelegate
    {
        void CardsClicked();
        void VideosClicked();
        void BasketClicked();
        void HistoryClicked();
        void MenuClicked();
        [Obsolete("Use viewmodel.PendingCards")]
        void OnUpdateBadge(int pendingCards);
    }
}
