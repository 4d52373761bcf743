/*
 * Exposes sign-in and logout as commands that forward to a weakly held delegate, and routes the
 * exceptions they raise to the injected exceptions handler. IsLoading follows whether SignIn is
 * running; Logout does not affect it.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;

using Postcard.Mobile.Client.Sydatia.Core.Delegates;
using Postcard.Mobile.Client.Core.Handler.Interfaces;
using Postcard.Mobile.Client.Core.ViewModels;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.SignIn
{
    public class SingleSignOnViewModel : BaseRxViewModel
    {
        public SingleSignOnViewModel(
            IExceptionsInteractionHandler exceptionsHandler) : base()
        {
            ArgumentNullException.ThrowIfNull(exceptionsHandler);

            ExceptionsHandler = exceptionsHandler;

            SignIn = ReactiveCommand.CreateFromTask(AuthenticateAsync);
            Logout = ReactiveCommand.CreateFromTask(LogoutAsync);

            // Subscribing to ThrownExceptions passes each failure to the handler instead of
            // ReactiveUI's default error path, and the command stays usable afterwards.
            SignIn
                .ThrownExceptions
                 .Subscribe(exception => ExceptionsHandler.Handle(exception));

            Logout
                .ThrownExceptions
                 .Subscribe(exception => ExceptionsHandler.Handle(exception));

            // IsExecuting is itself an observable, so WhenAnyValue yields an observable of
            // observables, and Switch flattens it into the bool stream behind IsLoading. Because
            // SignIn is assigned once, only one inner stream is ever followed.
            this.WhenAnyValue(vm =>
                vm.SignIn.IsExecuting)
                .Select(hasOutstandingActivity => hasOutstandingActivity)
                .DistinctUntilChanged()
                .Switch()
                .ToPropertyEx(this, vm => vm.IsLoading);
        }

        #region Dependency Injection

        IExceptionsInteractionHandler ExceptionsHandler { get; }

        #endregion

        #region Properties

        WeakReference<ISingleSignOnViewModelDelegate> _weakDelegate;

        /// <summary>
        /// Held through a WeakReference so the view model does not keep its delegate alive. The
        /// private getter returns null once the target is gone or if none was set.
        /// </summary>
        public ISingleSignOnViewModelDelegate Delegate
        {
            private get
            {
                ISingleSignOnViewModelDelegate dele = null;
                _weakDelegate?.TryGetTarget(out dele);
                return dele;
            }
            set
            {
                _weakDelegate = new WeakReference<ISingleSignOnViewModelDelegate>(value);
            }
        }

        #endregion

        #region Commands

        public ReactiveCommand<Unit, Unit> SignIn { get; }
        public ReactiveCommand<Unit, Unit> Logout { get; }

        #endregion

        #region ObservableAsPropertyHelpers

        [ObservableAsProperty]
        public bool IsLoading { get; }

        #endregion

        #region Auth

        Task AuthenticateAsync(CancellationToken cancellationToken)
        {
            return Delegate?.AuthenticateAsync(cancellationToken);
        }

        Task LogoutAsync(CancellationToken cancellationToken)
        {
            // Falls back to a completed task, so Logout without a delegate finishes without doing
            // anything.
            return Delegate?.LogoutAsync(cancellationToken) ?? Task.CompletedTask;
        }

        #endregion
    }
}
