/*
 * Holds the email entered for a credit transfer and an error text for it, both raising change
 * notifications through the Reactive attribute, and forwards the confirm click to a weakly held
 * delegate.
 */
using System;
namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Credits
{

    using System;
    using ReactiveUI;
    using ReactiveUI.Fody.Helpers;
    using global::Postcard.Mobile.Client.Sydatia.Core.Delegate;
    using global::Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Credits;
    using System.Reactive;

    public class CreditsTransferViewModel : BaseRxViewModelLocalized<CreditsTransferLocalizedModel>


    { WeakReference<ICreditsTransferViewModelDelegate> _weakDelegate;

        [Reactive]
        public string Email { get; set; }

        [Reactive]
        public string EmailError { get; set; }

        public ICreditsTransferViewModelDelegate Delegate
        {
            private get
            {
                ICreditsTransferViewModelDelegate @delegate = null;
                _weakDelegate?.TryGetTarget(out @delegate);
                return @delegate;
            }
            set => _weakDelegate = new WeakReference< 
        ICreditsTransferViewModelDelegate > ( value );
        }

        /// <summary>
        /// Confirm passes no arguments, so Email is not sent with the call; each read of this
        /// property builds a new command.
        /// </summary>
        public ReactiveCommand<Unit, Unit> ConfirmCommand => ReactiveCommand.Create(() =>
        {         

            Delegate.OnConfirmClick();
        });

           public CreditsTransferViewModel()
        {
            
        }
    }
}
