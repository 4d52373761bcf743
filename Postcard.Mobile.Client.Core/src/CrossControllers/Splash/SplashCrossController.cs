/*
 * Runs the splash screen. Creating the controller marks the tutorial as read in the app settings,
 * and a skip from the view model is forwarded to a weakly held delegate.
 */
using System;
using Postcard.Mobile.Client.Core.Delegate;
using Postcard.Mobile.Client.Core.Settings.Interfaces;
using Postcard.Mobile.Client.Core.ViewModels.SplashInfos;

namespace Postcard.Mobile.Client.Core.CrossControllers.Splash
{
    public class SplashCrossController : BaseCrossController<SplashInfosViewModel>, ISplashViewModelDelegate
    {
        private IClientAppSettings AppSettings { get; }

        private WeakReference<ISplashCrossControllerDelegate> _weakDelegate;

        public ISplashCrossControllerDelegate Delegate
        {
            private get {
                ISplashCrossControllerDelegate strongDelegate = null;

                _weakDelegate?.TryGetTarget(out strongDelegate);

                return strongDelegate;
            }
            set => _weakDelegate = new WeakReference<ISplashCrossControllerDelegate>(value);
        }

        public SplashCrossController(IClientAppSettings appSettings)
        {
            AppSettings = appSettings;

            // Set at construction, so OnStarted in StartUpCrossController will then choose
            // GoToHome rather than GoToTutorial.
            AppSettings.HasReadTutorial = true;
        }

        public override SplashInfosViewModel ViewModel
        {
            get => base.ViewModel;
            set
            {
                if (ViewModel == value) {
                    return;
                }

                if (ViewModel != null) {
                    ViewModel.Delegate = null;
                }

                if(value == null) {
                    return;
                }

                base.ViewModel = value;
                base.ViewModel.Delegate = this;
            }
        }

        /// <summary>
        /// The viewModel argument is not used; the skip reaches the delegate only if it is still
        /// alive.
        /// </summary>
        public void OnSkip(SplashInfosViewModel viewModel)
        {
            Delegate?.Skip();
        }
    }
}
