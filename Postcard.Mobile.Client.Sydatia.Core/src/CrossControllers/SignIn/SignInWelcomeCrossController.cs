/*
 * Forwards the welcome screen's sign-in and sign-up clicks from its view model to a weakly held
 * delegate. Assigning ViewModel detaches this controller from the previous view model and
 * registers it as the delegate of the new one.
 */
using System;

using Postcard.Mobile.Client.Sydatia.Core.Delegate.SignIn;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.SignIn;

namespace Postcard.Mobile.Client.Sydatia.Core.CrossControllers.SignIn;

public class SignInWelcomeCrossController : BaseCrossController<SignInWelcomeViewModel>, ISignInWelcomeViewModelDelegate
{
	/// <summary>
	/// Held weakly so this controller does not keep its delegate alive; once the target is
	/// collected the getter returns null and the click handlers do nothing.
	/// </summary>
	private WeakReference<ISignInWelcomeCrossControllerDelegate>? _weakDelegate;

	public ISignInWelcomeCrossControllerDelegate? Delegate
	{
		get
		{
			ISignInWelcomeCrossControllerDelegate? @delegate = null;
			_weakDelegate?.TryGetTarget(out @delegate);
			return @delegate;
		}

		set => _weakDelegate = new WeakReference<ISignInWelcomeCrossControllerDelegate>(value!);
	}
	
	public override SignInWelcomeViewModel ViewModel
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
