/*
 * Password recovery screen state: a reactive loading flag, the entered email and its error text.
 * Confirmation is handed to a weakly held delegate.
 */
using System;
using System.Reactive;
using Postcard.Mobile.Client.Sydatia.Core.Delegate;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.PasswordRecovery;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.PasswordRecovery
{
    public class PasswordRecoveryViewModel : BaseRxViewModelLocalized<PasswordRecoveryLocalizedModel>
    {
        /// <summary>
        /// A weak reference, so the getter yields null once the delegate is collected or if none
        /// was set.
        /// </summary>
        private WeakReference<IPasswordRecoveryViewModelDelegate>  _weakDelegate;
        public IPasswordRecoveryViewModelDelegate Delegate
        {
            private get
            {
                IPasswordRecoveryViewModelDelegate target = null;
                _weakDelegate?.TryGetTarget(out target);
                return target;
            }
            set
            {
                _weakDelegate = new WeakReference<IPasswordRecoveryViewModelDelegate>(value);
            }
        }
        [Reactive] public bool IsLoading { get; set; }
        [Reactive] public string Email { get; set; }
        [Reactive] public string EmailError { get; set; }
        
       /// <summary>
       /// This is expression-bodied, so a new command is built on each read. It calls the delegate
       /// with no null check, so a delegate must be set and still alive when confirming.
       /// </summary>
       public ReactiveCommand<Unit, Unit> ConfirmCommand => ReactiveCommand.CreateFromTask(async () => await Delegate.OnConfirmClickAsync());
    }
}
