/*
 * Screen model for choosing between a single-photo card and a multi-photo card. Labels are read
 * from the localized model and stay null until it is set. Each command hands this instance and the
 * matching card type to a weakly held delegate, which decides what happens next.
 */
using ReactiveUI;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Country;
using System;
using System.Reactive;

using Newtonsoft.Json;
using Postcard.Mobile.Client.Sydatia.Core.Delegate;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Card;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Card
{
    public class CardChoiceViewModel: BaseRxViewModelLocalized<CardChoiceLocalizedModel>    

    {
        WeakReference<ICardChoiceViewModelDelegate> _weakDelegate;

        public string Title => LocalizedModel?.Title;
        public string SendPhotoLabel => LocalizedModel?.SendPhoto;

        public string SendMultiPhotoLabel => LocalizedModel?.SendMultiPhoto;

        /// <summary>
        /// Excluded from JSON; the getter yields null once the delegate is collected, and both
        /// commands then do nothing.
        /// </summary>
        [JsonIgnore]
        public ICardChoiceViewModelDelegate Delegate
        {
            private get
            {
                ICardChoiceViewModelDelegate @delegate = null;
                _weakDelegate?.TryGetTarget(out @delegate);
                return @delegate;
            }
            set => _weakDelegate = new WeakReference<
        ICardChoiceViewModelDelegate>(value);
        }


        
        

        public CardChoiceViewModel()
        {

          
        }

        /// <summary>
        /// A new command is built on each read of the property.
        /// </summary>
        public ReactiveCommand<Unit, Unit> PhotoClickCommand => ReactiveCommand.Create(() =>
        {
    
            Delegate?.OnPhotoClick(this, PostcardCardType.Photo);

        });


        public ReactiveCommand<Unit, Unit> MultiPhotoClickCommand => ReactiveCommand.Create(() =>
        {

            Delegate?.OnMultiPhotoClick(this, PostcardCardType.MultiPhoto);

        });

       
    }

   
}
