/*
 * Exposes sign-in and logout as commands that forward to a weakly held delegate, and sends sign-in
 * failures to the exceptions handler. It also publishes whether sign-in is running as IsLoading.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Postcard.Mobile.Client.Sydatia.Core.Delegate;
using Postcard.Mobile.Client.Sydatia.Core.Handler.Interfaces;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.SignIn;

public class SingleSignOnViewModel : BaseRxViewModel
{

    /// <summary>
    /// Held weakly so the view model does not keep its delegate alive; once the target is
    /// collected, both commands find no delegate.
    /// </summary>
    private WeakReference<ISingleSignOnViewModelDelegate> _weakDelegate;
	
    public SingleSignOnViewModel(IExceptionsInteractionHandler exceptionsHandler)
    {
        ArgumentNullException.ThrowIfNull(exceptionsHandler, nameof(exceptionsHandler));
        ExceptionsHandler = exceptionsHandler;
		
        SignIn = ReactiveCommand.CreateFromTask(AuthenticateAsync);
        Logout = ReactiveCommand.CreateFromTask(LogoutAsync);
        
        SignIn.ThrownExceptions.Subscribe(OnError);
        Logout.ThrownExceptions.Subscribe(OnError);

        // WhenAnyValue emits the IsExecuting observable itself, and Switch flattens it into its
        // bool values for IsLoading; only SignIn drives the flag.
        this.WhenAnyValue(vm => vm.SignIn.IsExecuting)
            .DistinctUntilChanged()
            .Switch()
            .ToPropertyEx(this, vm => vm.IsLoading);
    }

    private IExceptionsInteractionHandler ExceptionsHandler { get; }
    
    public ISingleSignOnViewModelDelegate Delegate
    {
        // Returns null when no delegate was set or the target was collected.
        private get
        {
            ISingleSignOnViewModelDelegate @delegate = null;
            _weakDelegate?.TryGetTarget(out @delegate);
            return @delegate;
        }
        set => _weakDelegate = new WeakReference<ISingleSignOnViewModelDelegate>(value);
    }

    public ReactiveCommand<Unit, Unit> SignIn { get; }
    public ReactiveCommand<Unit, Unit> Logout { get; }
    
    private Task AuthenticateAsync(CancellationToken cancellationToken)
    {
        return Delegate?.AuthenticateAsync(cancellationToken) ?? Task.CompletedTask;
    }
    
    private Task LogoutAsync(CancellationToken cancellationToken)
    {
        return Delegate?.LogoutAsync(cancellationToken) ?? Task.CompletedTask;
    }
        
    [ObservableAsProperty]
    public bool IsLoading { get; }

    private void OnError(Exception exception)
    {
        ExceptionsHandler.Handle(exception);
    }
}
