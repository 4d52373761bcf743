/*
 * Tab bar state: a reactive pending-card count and five tab commands, each passing this view model
 * to the matching delegate method. The delegate is held weakly, and localized texts come from the
 * base class.
 */
using DynamicData.Binding;
using Postcard.Mobile.Client.Core.Delegate;
using Postcard.Mobile.Client.Core.LocalizedModel.TabBar;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System;
using System.Reactive;

namespace Postcard.Mobile.Client.Core.ViewModels.TabBar
{
    public class TabBarViewModel : BaseRxViewModelLocalized<TabBarLocalizedModel>
    {
        /// <summary>
        /// A weak reference, so the tab bar does not keep its delegate alive. Delegate yields null
        /// once the target has been collected.
        /// </summary>
        WeakReference<ITabBarViewModelDelegate> _weakDelegate;

        public ITabBarViewModelDelegate Delegate
        {
            private get
            {
                ITabBarViewModelDelegate @delegate = null;
                _weakDelegate?.TryGetTarget(out @delegate);
                return @delegate;
            }
            set
            {
                _weakDelegate = new WeakReference<ITabBarViewModelDelegate>(value);
            }
        }

        [Reactive]
        public int PendingCards { get; set; }

        /// <summary>
        /// Delegate is read when a command executes, not when the command is built, and it is not
        /// null-checked, so it must be set by then.
        /// </summary>
        public ReactiveCommand<Unit, Unit> CardsCommand => ReactiveCommand.Create(() => Delegate.OnCardsClick(this));
        public ReactiveCommand<Unit, Unit> VideosCommand => ReactiveCommand.Create(() => Delegate.OnVideosClick(this));
        public ReactiveCommand<Unit, Unit> BasketCommand => ReactiveCommand.Create(() => Delegate.OnBasketClick(this));
        public ReactiveCommand<Unit, Unit> HistoryCommand => ReactiveCommand.Create(() => Delegate.OnHistoryClick(this));
        public ReactiveCommand<Unit, Unit> MenuCommand => ReactiveCommand.Create(() => Delegate.OnMenuClick(this));
    }
}
