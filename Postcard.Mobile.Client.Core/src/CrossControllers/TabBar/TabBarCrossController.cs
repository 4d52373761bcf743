/*
 * Connects a TabBarViewModel to a platform tab bar delegate: tab clicks arrive from the view model
 * through ITabBarViewModelDelegate and are passed on to the delegate, which is held only through a
 * weak reference. Assigning ViewModel registers this controller as that view model's delegate.
 * UpdatePendingCardsBadgeAsync reads the pending card count from the card service and hands the
 * badge update to the dispatcher helper.
 */
using System;
using Postcard.Mobile.Client.Core.Delegate;
using Postcard.Mobile.Client.Core.Services;
using Postcard.Mobile.Client.Core.Services.Interfaces;
using Postcard.Mobile.Client.Core.ViewModels.TabBar;

namespace Postcard.Mobile.Client.Core.CrossControllers.TabBar
{
	public class TabBarCrossController : BaseCrossController<TabBarViewModel>, ITabBarViewModelDelegate
	{
		#region Fields

		/// <summary>
		/// Weak reference, so the controller does not keep the delegate alive.
		/// </summary>
		private WeakReference<ITabBarControllerDelegate> _weakDelegate;
		
		#endregion
		
		#region Properties

		public ITabBarControllerDelegate Delegate
		{
			get
			{
				ITabBarControllerDelegate value = null;
				// Returns null if no delegate was ever set or its target has been collected, which
				// is why every click handler uses ?.
				_weakDelegate?.TryGetTarget(out value);
				return value;
			}
			set => _weakDelegate = new WeakReference<ITabBarControllerDelegate>(value);
		}

		public override TabBarViewModel ViewModel
		{
			get => base.ViewModel;
			set
			{
				// Assigning null unhooks the current view model's delegate but returns before
				// base.ViewModel changes, so the old instance stays assigned.
				if (ViewModel == value)
					return;

				if (ViewModel != null)
					ViewModel.Delegate = null;

				if (value == null)
					return;

				base.ViewModel = value;
				ViewModel.Delegate = this;
			}
		}
		
		private ICardService CardService { get; }
		public IDispatcherHelper DispatcherHelper { get; }
		#endregion

		#region Constructors

		public TabBarCrossController(
			ICardService cardService,
			IDispatcherHelper dispatcherHelper)
		{
			CardService = cardService;
			DispatcherHelper = dispatcherHelper;
		}

		#endregion

		#region Methods
		
		public async System.Threading.Tasks.Task UpdatePendingCardsBadgeAsync()
		{
			// The count is read before the UI callback, and the view model is only touched inside
			// that callback.
			var count = await CardService.CountAllPendingAsync();
			var pendingCards = count;
			DispatcherHelper.CheckBeginInvokeOnUI(() => { ViewModel.PendingCards = pendingCards; });
		}

		public void OnCardsClick(TabBarViewModel viewModel)
		{
			// Click handlers ignore the viewModel argument and do nothing when the delegate is
			// gone.
			Delegate?.CardsClicked();
		}

		public void OnVideosClick(TabBarViewModel viewModel)
		{
			Delegate?.VideosClicked();
		}

		public void OnBasketClick(TabBarViewModel viewModel)
		{
			Delegate?.BasketClicked();
		}

		public void OnHistoryClick(TabBarViewModel viewModel)
		{
			Delegate?.HistoryClicked();
		}

		public void OnMenuClick(TabBarViewModel viewModel)
		{
			Delegate?.MenuClicked();
		}

		#endregion
	}
}
