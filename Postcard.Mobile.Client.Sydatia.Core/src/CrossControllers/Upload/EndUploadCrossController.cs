/*
 * Finishes the upload flow once payment has been attempted. The view model calls back through
 * IEndUploadViewModelDelegate, and the controller reads the payment state. It then sets a singular
 * or plural title, forwards the outcome to a weakly held delegate and logs an analytics event.
 * Card ids come from the view model first, else from the cached order. On a paid or unknown
 * outcome it reports the order to the card service in the background and clears the cached user
 * infos; the cached order is cleared only after that report completes.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using Postcard.Mobile.Client.Sydatia.Core.Models;
using AsyncAwaitBestPractices;
using Postcard.Mobile.Client.Sydatia.Core.Settings.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Upload;
using Postcard.Mobile.Client.Sydatia.Core.Delegate.Upload;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Upload;

namespace Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Upload
{
    public class EndUploadCrossController : BaseCrossController<EndUploadViewModel>, IEndUploadViewModelDelegate
  {
    /// <summary>
    /// Held weakly so the controller does not keep its delegate alive; the Delegate getter yields
    /// null if none was set or the target was collected.
    /// </summary>
    private WeakReference<IEndUploadCrossControllerDelegate> _weakDelegate;

    public EndUploadCrossController(
      ICardService cardService,
      EndUploadLocalizedModel localizedModel,
      IUserInfosSettings userInfosSettings,
      IOrderSettings orderSettings,
      IPostcardAnalyticsEventService mPAnalyticsEventService)
    {
      ArgumentNullException.ThrowIfNull(cardService, "cardService");
      ArgumentNullException.ThrowIfNull(localizedModel, "localizedModel");
      ArgumentNullException.ThrowIfNull(userInfosSettings, "userInfosSettings");
      ArgumentNullException.ThrowIfNull(orderSettings, "orderSettings");
      ArgumentNullException.ThrowIfNull(mPAnalyticsEventService, "mPAnalyticsEventService");
      CardService = cardService;
      LocalizedModel = localizedModel;
      UserInfosSettings = userInfosSettings;
      OrderSettings = orderSettings;
      PostcardAnalyticsEventService = mPAnalyticsEventService;
    }

    private ICardService CardService { get; }

    private EndUploadLocalizedModel LocalizedModel { get; }

    private IUserInfosSettings UserInfosSettings { get; }

    private IOrderSettings OrderSettings { get; }

    private IPostcardAnalyticsEventService PostcardAnalyticsEventService { get; }

    public IEndUploadCrossControllerDelegate Delegate
    {
      get
      {
        IEndUploadCrossControllerDelegate target = null;
        _weakDelegate?.TryGetTarget(out target);
        return target;
      }
      set => _weakDelegate = new WeakReference<IEndUploadCrossControllerDelegate>(value);
    }

    public override EndUploadViewModel ViewModel
    {
      get => base.ViewModel;
      // The previous view model's Delegate is cleared before the new one is stored and pointed at
      // this controller, so a replaced view model no longer calls back here; assigning null only
      // clears that link and keeps base.ViewModel as it was.
      set
      {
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

    public void OnResendCard(EndUploadViewModel viewModel) => Delegate.ResendCard();

    public void OnCheckPaymentProcess(EndUploadViewModel viewModel) => CheckPaymentProcess(viewModel);

    private void CheckPaymentProcess(EndUploadViewModel vm)
    {
      // Unknown takes the same title and order path as Paid but logs its own event; any state not
      // listed throws ArgumentOutOfRangeException.
      switch (vm.PaymentState)
      {
        case PaymentState.Paid:
          OnProcessPaymentPaid();
          PostcardAnalyticsEventService.LogCardsSent();
          break;
        case PaymentState.Unknown:
          OnProcessPaymentPaid();
          PostcardAnalyticsEventService.LogCardsSentUnknown();
          break;
        case PaymentState.Refused:
          OnProcessPaymentRefused();
          PostcardAnalyticsEventService.LogCardsSentRefused();
          break;
        case PaymentState.Canceled:
          OnProcessPaymentCanceled();
          PostcardAnalyticsEventService.LogCardsSentCanceled();
          break;
        default:
          throw new ArgumentOutOfRangeException();
      }
    }

    /// <summary>
    /// View model ids take precedence over the cached order's; the result is null when both are
    /// missing.
    /// </summary>
    private List<int> GetCardsIds()
    {
      Order cachedOrder = OrderSettings.CachedOrder;
      return ViewModel.CardIds ?? cachedOrder?.CardIds;
    }

    private void OnProcessPaymentPaid()
    {
      Order cachedOrder = OrderSettings.CachedOrder;
      List<int> list = ViewModel.CardIds ?? cachedOrder?.CardIds;
      if (list == null)
        throw new NullReferenceException("CardIds cannot be null!");
      // Two or more ids give the plural title, e.g. 3 ids give CardsPaid and 1 id gives CardPaid.
      ViewModel.MainTitle = list.Count > 1 ? LocalizedModel.CardsPaid : (LocalizedModel.CardPaid);
      Delegate.OnProcessPaymentPaid();
      // If OrderId does not parse, result stays 0 and that 0 is sent as the order id.
      int.TryParse(ViewModel.OrderId, out var result);
      // Not awaited, so the title, delegate call and user-info reset happen before the service
      // call finishes.
      OnCardOrderedAsync(result, list).SafeFireAndForget();
      UserInfosSettings.CachedUserInfos = null;
    }

    private async Task OnCardOrderedAsync(int orderId, List<int> cardIds)
    {
      await CardService.CardOrderedAsync(orderId, cardIds);
      // Reached only when CardOrderedAsync completes without throwing; otherwise the cached order
      // is kept.
      OrderSettings.CachedOrder = null;
    }

    private void OnProcessPaymentRefused()
    {
      List<int> cardsIds = GetCardsIds();
      ViewModel.MainTitle = LocalizedModel.CardRefused;
      // A null or single-id list keeps the singular title set above.
      if (cardsIds != null && cardsIds.Count > 1)
        ViewModel.MainTitle = LocalizedModel.CardsRefused;
      Delegate.OnProcessPaymentRefused();
    }

    private void OnProcessPaymentCanceled()
    {
      List<int> cardsIds = GetCardsIds();
      ViewModel.MainTitle = LocalizedModel.CardCanceled;
      if (cardsIds != null && cardsIds.Count > 1)
        ViewModel.MainTitle = LocalizedModel.CardsCanceled;
      Delegate.OnProcessPaymentCanceled();
    }
  }
}
