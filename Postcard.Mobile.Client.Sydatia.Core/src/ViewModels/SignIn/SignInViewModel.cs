/*
 * Holds the state of two sign-in screens. One is a form with a loading flag, email, password and
 * their error texts. The other is a welcome screen whose commands forward sign-in and sign-up taps
 * to a delegate. Both keep the delegate only through a weak reference, so the view model does not
 * keep it alive.
 */
using System;
using System.Reactive;
using Postcard.Mobile.Client.Sydatia.Core.Delegate.SignIn;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.SignIn;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.SignIn;

public class SignInViewModel : BaseRxViewModel
{
    WeakReference<ISignInViewModelDelegate>? _weakDelegate;

    public ISignInViewModelDelegate? Delegate
    {
        private get
        {
            ISignInViewModelDelegate? returnTarget = null;
            _weakDelegate?.TryGetTarget(out returnTarget);
            return returnTarget;
        }
        // Setting null still stores a reference, and the getter then yields null, just as it does
        // once the target has been collected.
        set => _weakDelegate = new WeakReference<ISignInViewModelDelegate>(value!);
    }
    
    [Reactive]
    public bool IsLoading { get; set; }
    [Reactive]
    public string? Email { get; set; }
    [Reactive]
    public string? Password { get; set; }
    [Reactive]
    public string? ErrorPassword { get; set; }
    [Reactive]
    public string? ErrorEmail { get; set; }
    /// <summary>
    /// Each read returns a new array.
    /// </summary>
    public string[] FacebookReadPermissions => new[] { "email" };
    public SignInViewModel()
    {}
}

public class SignInWelcomeViewModel : BaseRxViewModelLocalized<SignInWelcomeLocalizedModel>
{
    WeakReference<ISignInWelcomeViewModelDelegate>? _weakDelegate;

    public ISignInWelcomeViewModelDelegate? Delegate
    {
        private get
        {
            ISignInWelcomeViewModelDelegate? returnTarget = null;
            _weakDelegate?.TryGetTarget(out returnTarget);
            return returnTarget;
        }
        set => _weakDelegate = new WeakReference<ISignInWelcomeViewModelDelegate>(value!);
    }
    /// <summary>
    /// Each read builds a new command. The delegate is looked up when the command runs, and the
    /// command does nothing if the delegate is gone.
    /// </summary>
    public ReactiveCommand<Unit, Unit> SignInCommand => ReactiveCommand.Create(() => Delegate?.SignInClick());
    public ReactiveCommand<Unit, Unit> SignUpCommand => ReactiveCommand.Create(() => Delegate?.SignUpClick());

    public SignInWelcomeViewModel()
    {}
}
