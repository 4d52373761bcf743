/*
 * Relays the sign-in welcome screen's two buttons to a weakly held delegate, after attaching
 * itself as the current view model's delegate.
 */
using System;
using Postcard.Mobile.Client.Core.Delegate.SignIn;
using Postcard.Mobile.Client.Core.ViewModels.SignIn;

namespace Postcard.Mobile.Client.Core.CrossControllers.SignIn
{
    public class SignInWelcomeCrossController : BaseCrossController<SignInWelcomeViewModel>, ISignInWelcomeViewModelDelegate
    {
        WeakReference<ISignInWelcomeCrossControllerDelegate> _weakDelegate;

        /// <summary>
        /// Unlike the other cross controllers this getter is public; it returns null once the
        /// delegate is unset or collected, and the click handlers then do nothing.
        /// </summary>
        public ISignInWelcomeCrossControllerDelegate Delegate
        {
            get {
                ISignInWelcomeCrossControllerDelegate strongDelegate = null;

                _weakDelegate?.TryGetTarget(out strongDelegate);

                return strongDelegate;
            }
            set => _weakDelegate = new WeakReference<ISignInWelcomeCrossControllerDelegate>(value);
        }

        public override SignInWelcomeViewModel ViewModel
        {
            get => base.ViewModel;
            // Detaches the old view model before attaching the new one, so a replaced view model
            // no longer calls back into this controller.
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
                ViewModel.Delegate = this;
            }
        }

        public void SignInClick()
        {
            Delegate?.SignIn();
        }

        public void SignUpClick()
        {
            Delegate?.SignUp();
        }
    }
}
