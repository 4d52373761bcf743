/*
 * Startup screen state: a loading flag and a command that runs the delegate's asynchronous startup
 * work, with the delegate held weakly.
 */
using Postcard.Mobile.Client.Core.Delegate;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System;
using System.Reactive;

namespace Postcard.Mobile.Client.Core.ViewModels.Startup
{
    public class StartUpViewModel : BaseRxViewModel
    {
        WeakReference<StartupViewModelDelegate> _weakDelegate;
        [Reactive]
        public bool IsLoading { get; set; }

        public StartupViewModelDelegate Delegate
        {
            private get
            {
                StartupViewModelDelegate @delegate = null;
                _weakDelegate?.TryGetTarget(out @delegate);
                return @delegate;
            }
            set
            {
                _weakDelegate = new WeakReference<StartupViewModelDelegate>(value);
            }
        }

        /// <summary>
        /// The lambda reads Delegate only when the command executes, with no null check, so a live
        /// delegate must be set by then.
        /// </summary>
        public ReactiveCommand<Unit, Unit> OnStartUpRxCommand => ReactiveCommand.CreateFromTask(() => Delegate.OnStartUpAsync());
    }
}
