/*
 * Welcome screen with sign-in and sign-up commands that forward to a weakly held delegate.
 * Localized texts come from the base class.
 */
using ReactiveUI;
using System;
using System.Reactive;
using Postcard.Mobile.Client.Core.Delegate.SignIn;
using Postcard.Mobile.Client.Core.LocalizedModel.SignIn;

namespace Postcard.Mobile.Client.Core.ViewModels.SignIn
{
    public class SignInWelcomeViewModel : BaseRxViewModelLocalized<SignInWelcomeLocalizedModel>
    {
        WeakReference<ISignInWelcomeViewModelDelegate> _weakDelegate;
        public ISignInWelcomeViewModelDelegate Delegate
        {
            private get
            {
                ISignInWelcomeViewModelDelegate @delegate = null;
                _weakDelegate?.TryGetTarget(out @delegate);
                return @delegate;
            }
            set
            {
                _weakDelegate = new WeakReference<ISignInWelcomeViewModelDelegate>(value);
            }
        }

        /// <summary>
        /// The null-conditional call turns the command into a no-op when no delegate is set or it
        /// has been collected. A new command is built on every read of these properties.
        /// </summary>
        public ReactiveCommand<Unit, Unit> SignInCommand => ReactiveCommand.Create(() => Delegate?.SignInClick());

        public ReactiveCommand<Unit, Unit> SignUpCommand => ReactiveCommand.Create(() => Delegate?.SignUpClick());
    }
}
