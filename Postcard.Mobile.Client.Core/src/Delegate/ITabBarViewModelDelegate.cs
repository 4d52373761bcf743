/*
 * Tab bar view model callbacks for the five tabs; each receives the TabBarViewModel that raised
 * the click.
 */
using System;
using Postcard.Mobile.Client.Core.ViewModels.TabBar;

namespace Postcard.Mobile.Client.Core.Delegate
{
    public interface ITabBarViewModelDelegate
    {
        void OnCardsClick(TabBarViewModel viewModel);
        void OnVideosClick(TabBarViewModel viewModel);
        void OnBasketClick(TabBarViewModel viewModel);
        void OnHistoryClick(TabBarViewModel viewModel);
        void OnMenuClick(TabBarViewModel viewModel);
    }
}
