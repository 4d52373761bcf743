/*
 * Drives the card choice screen and the CGU check that goes with it. Photo clicks from the view
 * model are passed to the weakly held controller delegate along with the chosen card type. Three
 * ReactiveCommands start the profile verification service's check, accept and refuse flows. The
 * service reports back through the IUserProfileVerificationServiceDelegate methods here, which are
 * dispatched to the UI thread before they reach the delegate. Refusing also clears the cookie
 * store after the service call.
 */
using System;
using System.Reactive;
using System.Threading;
using System.Threading.Tasks;
using Postcard.Mobile.Client.Sydatia.Core.Delegate;
using Postcard.Mobile.Client.Sydatia.Core.Services;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Card;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard;
using ReactiveUI;
using Postcard.Mobile.Api.Client.Http.Interfaces;

namespace Postcard.Mobile.Client.Sydatia.Core.CrossControllers.CardChoice
{
    public class CardChoiceCrossController : BaseCrossController<CardChoiceViewModel>,
                                   ICardChoiceViewModelDelegate,
                                   IUserProfileVerificationServiceDelegate
    {
        /// <summary>
        /// Weak reference so the controller does not keep its delegate alive; Delegate reads as
        /// null once the target is gone.
        /// </summary>
        private WeakReference<ICardChoiceCrossControllerDelegate> _weakDelegate;

        #region Properties

        IUserProfileVerificationService CguAcceptanceService { get; }
        IDispatcherHelper DispatcherHelper { get; }
        IHitService HitService { get; }
        ICookieStore CookieStore { get; }

        #endregion

        #region Delegate Properties

        public ICardChoiceCrossControllerDelegate Delegate
        {
            get
            {
                ICardChoiceCrossControllerDelegate result = null;
                _weakDelegate?.TryGetTarget(out result);
                return result;
            }
            set
            {
                _weakDelegate = new WeakReference<ICardChoiceCrossControllerDelegate>(value);
            }
        }

        #endregion

        #region Overridden Properties

        public override CardChoiceViewModel ViewModel
        {
            get => base.ViewModel;
            set
            {
                if (base.ViewModel == value)
                {
                    return;
                }

                if (base.ViewModel != null)
                {
                    base.ViewModel.Delegate = null;
                }

                // A null value detaches the old view model and also clears the stored reference,
                // leaving no view model attached.
                if (value == null)
                {
                    base.ViewModel = null;
                    return;
                }

                base.ViewModel = value;
                base.ViewModel.Delegate = this;
            }
        }

        #endregion

        #region Constructor

        public CardChoiceCrossController(IUserProfileVerificationService cguAcceptanceService,
                                         IDispatcherHelper dispatcherHelper,
                                         IHitService hitService,
                                         ICookieStore cookieStore)
        {
            // Each dependency is checked here, so a null argument makes construction fail with
            // ArgumentNullException.
            DispatcherHelper = dispatcherHelper ?? throw new ArgumentNullException(nameof(dispatcherHelper));

            CguAcceptanceService = cguAcceptanceService ?? throw new ArgumentNullException(nameof(cguAcceptanceService));
            // Registers this controller as the service's delegate, so the service's callbacks land
            // in the IUserProfileVerificationServiceDelegate region below.
            CguAcceptanceService.Delegate = this;

            HitService = hitService ?? throw new ArgumentNullException(nameof(hitService));
            CookieStore = cookieStore ?? throw new ArgumentNullException(nameof(cookieStore));

            // Each command wraps one async method; the first two take the command's cancellation
            // token and the refuse flow takes none.
            CheckCguAcceptance = ReactiveCommand.CreateFromTask(CheckCguAcceptanceAsync);
            AcceptCgu = ReactiveCommand.CreateFromTask(AcceptCguAsync);
            RefuseCgu = ReactiveCommand.CreateFromTask(RefuseCguAsync);
        }

        #endregion

        #region Public Methods

        public ReactiveCommand<Unit, Unit> AcceptCgu { get; }

        public ReactiveCommand<Unit, Unit> RefuseCgu { get; }

        public ReactiveCommand<Unit, Unit> CheckCguAcceptance { get; }


        #endregion

        #region Delegates

        /// <summary>
        /// The viewModel argument is not used; only the card type is passed on, and the click is
        /// dropped if no delegate is alive.
        /// </summary>
        public void OnPhotoClick(CardChoiceViewModel viewModel, PostcardCardType type)
        {
            Delegate?.SendPhotoClicked(type);
        }

        public void OnMultiPhotoClick(CardChoiceViewModel viewModel, PostcardCardType type)
        {
            Delegate?.SendMultiPhotoClicked(type);
        }

        #endregion

        #region Reactive methods

        Task CheckCguAcceptanceAsync(CancellationToken cancellationToken)
        {
            return CguAcceptanceService.UserProfileVerificationAsync();
        }

        Task AcceptCguAsync(CancellationToken cancellationToken)
        {
            return CguAcceptanceService.AcceptCGUAsync();
        }

        /// <summary>
        /// Cookies are cleared only after the service's refusal step completes; if that step
        /// throws, ClearAsync is not reached.
        /// </summary>
        async Task RefuseCguAsync()
        {
            await CguAcceptanceService.OnRefuseAsync();
            await CookieStore.ClearAsync();
        }

        #endregion

        #region IUserProfileVerificationServiceDelegate

        /// <summary>
        /// Hands the consult request back to the service, run on the UI thread.
        /// </summary>
        public void OnConsult()
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() => CguAcceptanceService.OnConsult());
        }

        /// <summary>
        /// Each callback is dispatched through CheckBeginInvokeOnUI before it reaches the delegate,
        /// and does nothing when no delegate is alive.
        /// </summary>
        public void OnShouldShowAlertAcceptCGU()
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() => Delegate?.OnShouldShowAlertAcceptCGU());
        }

        public void OnShouldShowAlertNeedUpdateProfile()
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() => Delegate?.OnShouldShowAlertNeedUpdateProfile());
        }

        public void OnContinue()
        {
            // No-op
        }

        /// <summary>
        /// The cguUrl is forwarded unchanged to the delegate on the UI thread.
        /// </summary>
        public void OnConsultCGU(string cguUrl)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() => Delegate?.OnConsultCGU(cguUrl));
        }

        public void OnRefused()
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() => Delegate?.OnRefused());
        }

        #endregion
    }
}
