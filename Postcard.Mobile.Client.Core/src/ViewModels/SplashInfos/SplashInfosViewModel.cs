/*
 * Tutorial pager state: the item view models to show, the current step, and a Skip command that
 * hands this view model to a weakly held delegate.
 */
using Postcard.Mobile.Client.Core.Delegate;
using Postcard.Mobile.Client.Core.LocalizedModel.Splash;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;

namespace Postcard.Mobile.Client.Core.ViewModels.SplashInfos
{
    public class SplashInfosViewModel : BaseRxViewModelLocalized<SplashLocalizedModel>
    {
        WeakReference<ISplashViewModelDelegate> _weakDelegate;
        public ISplashViewModelDelegate Delegate
        {
            private get
            {
                ISplashViewModelDelegate @delegate = null;
                _weakDelegate?.TryGetTarget(out @delegate);
                return @delegate;
            }
            set
            {
                _weakDelegate = new WeakReference<ISplashViewModelDelegate>(value);
            }
        }

        public IEnumerable<SplashInfosItemViewModel> TutorialItemViewModels { get; set; }

        [Reactive]
        public int CurrentStep { get; set; }
        /// <summary>
        /// Enumerates TutorialItemViewModels on every read, so that property must be set before
        /// this one is read.
        /// </summary>
        public int StepCount => TutorialItemViewModels.Count();
        /// <summary>
        /// Upper-cases the localized skip text with the current culture. Reading it resolves the
        /// localized model on first use.
        /// </summary>
        public string Skip => LocalizedModel.Skip.ToUpper();

        /// <summary>
        /// The command does nothing if the delegate is unset or has been collected.
        /// </summary>
        public ReactiveCommand<Unit, Unit> OnSkipCommand => ReactiveCommand.Create(() => Delegate?.OnSkip(this));
    }
}
