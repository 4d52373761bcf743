/*
 * Holds sign-in screen state for binding: email, password, their error texts and a loading flag.
 * It also offers login and password-recovery commands that forward to a delegate held only through
 * a weak reference.
 */
using Postcard.Mobile.Client.Core.Delegate.SignIn;
using ReactiveUI.Fody.Helpers;
using ReactiveUI;
using System;
using System.Reactive;

namespace Postcard.Mobile.Client.Core.ViewModels.SignIn
{
    public class SignInViewModel : BaseRxViewModel
    {
        WeakReference<ISignInViewModelDelegate> _weakDelegate;
        [Reactive]
        public bool IsLoading { get; set; }

        [Reactive]
        public string Email { get; set; }
        [Reactive]
        public string Password { get; set; }
        [Reactive]
        public string ErrorPassword { get; set; }
        [Reactive]
        public string ErrorEmail { get; set; }

        public ISignInViewModelDelegate Delegate
        {
            private get
            {
                ISignInViewModelDelegate @delegate = null;
                // Yields null before any delegate is set or after the target has been collected.
                _weakDelegate?.TryGetTarget(out @delegate);
                return @delegate;
            }
            set
            {
                _weakDelegate = new WeakReference<ISignInViewModelDelegate>(value);
            }
        }

        public string[] FacebookReadPermissions => new[] { "email" };

        /// <summary>
        /// Each read of these two command properties builds a new command bound to the delegate's
        /// method as it is at that moment, so the delegate must already be set and alive.
        /// </summary>
        public ReactiveCommand<Unit, Unit> OnLoginCommand => ReactiveCommand.CreateFromTask(Delegate.OnSignInClickAsync);
        public ReactiveCommand<Unit, Unit> OnPasswordRecoveryCommand => ReactiveCommand.Create(Delegate.OnPasswordRecoveryClick);
    }
}
