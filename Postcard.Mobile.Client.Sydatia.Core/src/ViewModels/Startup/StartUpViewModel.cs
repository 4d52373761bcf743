/*
 * Backs the startup screen with a loading flag and a command that runs the delegate's asynchronous
 * startup work.
 */
using System;
using System.Reactive;
using Postcard.Mobile.Client.Sydatia.Core.Delegate;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Startup;

public class StartUpViewModel : BaseRxViewModel
{
    WeakReference<StartupViewModelDelegate>? _weakDelegate;

    public StartupViewModelDelegate? Delegate
    {
        private get
        {
            StartupViewModelDelegate? returnTarget = null;
            _weakDelegate?.TryGetTarget(out returnTarget);
            return returnTarget;
        }
        set => _weakDelegate = new WeakReference<StartupViewModelDelegate>(value!);
    }
    
    [Reactive]
    public bool IsLoading { get; set; }
    /// <summary>
    /// The delegate is dereferenced without a null check, so it must be set and still alive when
    /// the command executes. Each read builds a new command.
    /// </summary>
    public ReactiveCommand<Unit, Unit> OnStartUpRxCommand => ReactiveCommand.CreateFromTask(() => Delegate!.OnStartUpAsync());
    
    public StartUpViewModel()
    {}
}
