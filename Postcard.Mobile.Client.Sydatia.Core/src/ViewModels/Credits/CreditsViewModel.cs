/*
 * Forwards credit bundle purchases to a weakly held delegate and waits for the call to finish.
 */
using Postcard.Mobile.Client.Sydatia.Core.Delegate;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Credits;
using ReactiveUI;
using System;
using System.Reactive;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Credits
{
    public class CreditsViewModel : BaseRxViewModelLocalized<CreditsLocalizedModel> 

    {
        WeakReference<ICreditsViewModelDelegate> _weakDelegate;

  

        public ICreditsViewModelDelegate Delegate
        {
            private get
            {
                ICreditsViewModelDelegate @delegate = null;
                _weakDelegate?.TryGetTarget(out @delegate);
                return @delegate;
            }
            set => _weakDelegate = new WeakReference<
        ICreditsViewModelDelegate>(value);
        }
        /// <summary>
        /// The string parameter goes unchanged to OnBuyCreditsAsync; if the delegate is gone, the
        /// command completes without doing anything. Because the task is awaited, the command stays
        /// executing until the purchase call returns.
        /// </summary>
        public ReactiveCommand<string, Unit> BuyBundleCommand => ReactiveCommand.CreateFromTask<string>(async (queryParams) =>
        {

            var @delegate = Delegate;
            if (@delegate != null)
                await @delegate.OnBuyCreditsAsync(queryParams);


        });

        public CreditsViewModel()
        {
         
        }
    }
}
