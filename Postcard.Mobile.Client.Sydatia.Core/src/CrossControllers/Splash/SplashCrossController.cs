/*
 * Relays the splash screen's skip action from its view model to a weakly held delegate. Building
 * the controller marks the tutorial as read in the app settings. Assigning ViewModel moves the
 * delegate registration from the old view model to the new one.
 */
using System;

using Postcard.Mobile.Client.Sydatia.Core.Delegate;
using Postcard.Mobile.Client.Sydatia.Core.Settings.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.SplashInfos;

namespace Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Splash;

public class SplashCrossController : BaseCrossController<SplashInfosViewModel>, ISplashViewModelDelegate
{
    /// <summary>
    /// Weak so the delegate's lifetime is not tied to this controller; the getter is private, so
    /// only OnSkip reads it.
    /// </summary>
    private WeakReference<ISplashCrossControllerDelegate>? _weakDelegate;

    public ISplashCrossControllerDelegate Delegate
    {
        private get
        {
            ISplashCrossControllerDelegate? @delegate = null;
            _weakDelegate?.TryGetTarget(out @delegate);
            return @delegate!;
        }

        set => _weakDelegate = new WeakReference<ISplashCrossControllerDelegate>(value!);
    }

    private IClientAppSettings AppSettings { get; }

    public SplashCrossController(IClientAppSettings appSettings)
    {
        AppSettings = appSettings;
        // Set as soon as the controller is built, so a later HasReadTutorial check, such as the
        // startup controller's choice between home and tutorial, sees true.
        AppSettings.HasReadTutorial = true;
    }
    
    public override SplashInfosViewModel ViewModel
    {
        get => base.ViewModel!;

        set
        {
            if (ViewModel == value)
            {
                return;
            }

            if (ViewModel != null)
            {
                ViewModel.Delegate = null;
            }

            if (value == null)
            {
                return;
            }

            base.ViewModel = value;
            base.ViewModel.Delegate = this;
        }
    }

    public void OnSkip(SplashInfosViewModel viewModel)
    {
        Delegate?.Skip();
    }
}
