/*
 * Drives the screen shown after an upload. The view model reports payment checks, resend and share
 * taps through IEndUploadViewModelDelegate. For each payment state the controller picks a singular
 * or plural localized title from the number of card ids, notifies a weakly held delegate and, for
 * Paid and Unknown, logs sent cards. On Paid it also starts a background order confirmation that
 * clears the cached order, and clears the cached user infos. ShareOnFacebookAsync builds the
 * sharing request from the view model's identifiers and localized texts.
 */
using System;
using Quaritro.Sydatia.AddressValidation.Api.Client.Exceptions;
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Api.Client.Exceptions;
using Postcard.Mobile.Client.Core.Analytics;
using Postcard.Mobile.Client.Core.Delegate.Upload;
using Postcard.Mobile.Client.Core.LocalizedModel.Upload;
using Postcard.Mobile.Client.Core.Models;
using Postcard.Mobile.Client.Core.Services.Interfaces;
using Postcard.Mobile.Client.Core.Settings.Interfaces;
using Postcard.Mobile.Client.Core.ViewModels.Upload;

namespace Postcard.Mobile.Client.Core.CrossControllers.Upload
{
	public class EndUploadCrossController : BaseCrossController<EndUploadViewModel>, IEndUploadViewModelDelegate
	{
		#region Fields

		private WeakReference<IEndUploadCrossControllerDelegate> _weakDelegate;

		#endregion
		
		#region Properties

		private ICardService CardService { get; }
		private EndUploadLocalizedModel LocalizedModel { get; }
		private IUserInfosSettings UserInfosSettings { get; }
		private IOrderSettings OrderSettings { get; }
		private IShareService ShareService { get; }
		private IPostcardAnalyticsEventService PostcardAnalyticsEventService { get; }

		public IEndUploadCrossControllerDelegate Delegate
		{
			get
			{
				IEndUploadCrossControllerDelegate value = null;
				_weakDelegate?.TryGetTarget(out value);
				return value;
			}
			set => _weakDelegate = new WeakReference<IEndUploadCrossControllerDelegate>(value);
		}

		public override EndUploadViewModel ViewModel
		{
			get => base.ViewModel;
			set
			{
				if (ViewModel == value)
					return;

				if (ViewModel != null)
					ViewModel.Delegate = null;

				// Unlike the getter path, null is stored here before returning, so assigning null
				// fully detaches the view model.
				base.ViewModel = value;

				if (value == null)
					return;

				ViewModel.Delegate = this;
			}
		}

		#endregion
		
		#region Constructors

		public EndUploadCrossController(
			ICardService cardService,
			EndUploadLocalizedModel localizedModel,
			IUserInfosSettings userInfosSettings,
			IShareService shareService,
			IOrderSettings orderSettings,
			IPostcardAnalyticsEventService mPAnalyticsEventService)
		{
			CardService = cardService;
			LocalizedModel = localizedModel;
			UserInfosSettings = userInfosSettings;
			ShareService = shareService;
			OrderSettings = orderSettings;
			PostcardAnalyticsEventService = mPAnalyticsEventService;
		}

		#endregion

		#region Methods
		
		public async System.Threading.Tasks.Task ShareOnFacebookAsync(string fb_token)
		{
			var facebookSharingBindingModel = new FacebookSharingBindingModel
			{
				fb_token = fb_token,
				NewPhoneId = ViewModel.NewPhoneId,
				PhoneId = ViewModel.PhoneId,
				OrderId = ViewModel.OrderId,
				Password = ViewModel.Password,
				Message = ViewModel.LocalizedModel.MessageFacebook,
				Title = ViewModel.LocalizedModel.TitleFacebook
			};

			// The catch rethrows unchanged, so a failed share reaches the caller and the share is
			// not logged.
			try
			{
				await ShareService.ShareOnFacebookAsync(facebookSharingBindingModel);
				
				PostcardAnalyticsEventService.LogShare(MPAnalyticsEvents.Value.SocialSharingFacebook);
			}
			catch (Exception)
			{
				throw;
			}
		}
		
		private void CheckPaymentProcess(EndUploadViewModel vm)
		{
			// States not listed here change neither the title nor the delegate.
			switch (vm.PaymentState)
			{
				case PaymentState.Refused:
					OnProcessPaymentRefused();
					break;
				case PaymentState.Canceled:
					OnProcessPaymentCanceled();
					break;
				case PaymentState.Paid:
					OnProcessPaymentPaid();
					PostcardAnalyticsEventService.LogCardsSent();
					break;
				case PaymentState.Unknown:
					OnProcessPaymentUnkown();
					PostcardAnalyticsEventService.LogCardsSent();
					break;
			}
		}
		
		/// <summary>
		/// Prefers the view model's ids and falls back to the cached order's; returns null when
		/// both are missing.
		/// </summary>
		private System.Collections.Generic.List<int> GetCardsIds()
		{
			var order = OrderSettings.CachedOrder;
			var list = ViewModel.CardIds;
			if (list == null && order != null)
			{
				list = order.CardIds;
			}
			return list;
		}

		/// <summary>
		/// Unlike the other outcomes, a missing id list throws here instead of falling back to the
		/// singular title.
		/// </summary>
		private void OnProcessPaymentPaid()
		{
			var order = OrderSettings.CachedOrder;
			var list = ViewModel.CardIds;
			if (list == null && order != null)
			{
				list = order.CardIds;
			}

			if (list == null)
			{
				throw new NullReferenceException("CardIds cannot be null!");
			}

			// Two or more ids give the plural title; one or zero give the singular one.
			if (list.Count > 1)
			{
				ViewModel.MainTitle = LocalizedModel.CardsPaid;
			}
			else
			{
				ViewModel.MainTitle = LocalizedModel.CardPaid;
			}

			Delegate.OnProcessPaymentPaid();

			// Not awaited: OrderId is parsed inside the task, so a non-numeric value faults that
			// task rather than this method, and the next line runs without waiting.
			System.Threading.Tasks.Task.Run(() => OnCardOrderedAsync(int.Parse(ViewModel.OrderId), list));
			UserInfosSettings.CachedUserInfos = null;
		}
		
		private async System.Threading.Tasks.Task OnCardOrderedAsync(int orderId, System.Collections.Generic.List<int> cardIds)
		{
			await CardService.CardOrderedAsync(orderId, cardIds);
			// Reached only if CardOrderedAsync completes without throwing; otherwise the cached
			// order is kept.
			OrderSettings.CachedOrder = null;
		}

		private void OnProcessPaymentRefused()
		{
			var cardsIds = GetCardsIds();
			ViewModel.MainTitle = LocalizedModel.CardRefused;
			// A null list makes ?.Count > 1 false, so the singular title set just above stays.
			if (cardsIds?.Count > 1)
			{
				ViewModel.MainTitle = LocalizedModel.CardsRefused;
			}
			Delegate.OnProcessPaymentRefused();
		}

		private void OnProcessPaymentCanceled()
		{
			var cardsIds = GetCardsIds();
			ViewModel.MainTitle = LocalizedModel.CardCanceled;
			if (cardsIds?.Count > 1)
			{
				ViewModel.MainTitle = LocalizedModel.CardsCanceled;
			}
			Delegate.OnProcessPaymentCanceled();
		}

		private void OnProcessPaymentUnkown()
		{
			var cardsIds = GetCardsIds();
			ViewModel.MainTitle = LocalizedModel.CardUnkown;
			if (cardsIds?.Count > 1)
			{
				ViewModel.MainTitle = LocalizedModel.CardsUnkown;
			}
			Delegate.OnProcessPaymentUnknown();
		}
		
		public void OnResendCard(EndUploadViewModel viewModel)
		{
			Delegate.ResendCard();
		}
		
		public void OnCheckPaymentProcess(EndUploadViewModel viewModel)
		{
			// The payment state is read from the passed view model, while titles are written to
			// the controller's own ViewModel.
			CheckPaymentProcess(viewModel);
		}
		
		public void RatingAppCommand()
		{
			Delegate.RateApp();
		}
		
		public void OnShareOnFacebookButtonTapped(EndUploadViewModel viewModel)
		{
			Delegate.OnShareOnFacebookAsync();
		}

		#endregion
	}
}
