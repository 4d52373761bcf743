/*
 * Drives the splash tutorial. It holds the tutorial pages and the current step, and shows the
 * localized skip label in upper case. A skip tap is forwarded to the weakly referenced delegate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using Postcard.Mobile.Client.Sydatia.Core.Delegate;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Splash;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.SplashInfos;

public class SplashInfosViewModel : BaseRxViewModelLocalized<SplashLocalizedModel>
{
    WeakReference<ISplashViewModelDelegate>? _weakDelegate;

    public ISplashViewModelDelegate? Delegate
    {
        private get
        {
            ISplashViewModelDelegate? returnTarget = null;
            _weakDelegate?.TryGetTarget(out returnTarget);
            return returnTarget;
        }
        set => _weakDelegate = new WeakReference<ISplashViewModelDelegate>(value!);
    }
    public IEnumerable<SplashInfosItemViewModel>? TutorialItemViewModels { get; set; }
    [Reactive]
    public int CurrentStep { get; set; }
    /// <summary>
    /// Counts the pages on each read, so TutorialItemViewModels must be set before StepCount is
    /// read.
    /// </summary>
    public int StepCount => TutorialItemViewModels!.Count(); 
    public string Skip => LocalizedModel.Skip.ToUpper();
    /// <summary>
    /// Each read builds a new command, which passes this view model to the delegate. It does
    /// nothing once the delegate has been collected.
    /// </summary>
    public ReactiveCommand<Unit, Unit> OnSkipCommand => ReactiveCommand.Create(()=>
    {
        Delegate?.OnSkip(this);
    });
    
    public SplashInfosViewModel()
    {}
}
