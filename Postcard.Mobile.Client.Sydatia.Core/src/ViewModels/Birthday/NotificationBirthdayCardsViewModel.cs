/*
 * Builds the birthday section for one contact: two home cards, photo and multi-photo, each
 * offering a photo or a video card type. A single Send stream turns a choice on either card into a
 * card-type parameter tagged with the contact id. The section title combines a localized prefix
 * with the contact's first and last name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Birthday
{
    public class NotificationBirthdayCardsViewModel : Home.HomeSectionViewModel
    {
        #region View models selector

        [Reactive]
        public List<Home.HomeCardViewViewModel> CardViews { get; set; }
        
        public IObservable<Postcard.ParametersModel> Send { get; }
        
        #endregion
        
        #region Title
        
        /// <summary>
        /// Built on each read; for example, firstname "A" and lastname "B" give the prefix, a
        /// space, then "A B".
        /// </summary>
        public override string Title => $"{L.home_section_notification_birthdays_van_title} {FirstName} {LastName}";
        
        #endregion
        
        #region Private properties
        
        private string FirstName { get; }
        private string LastName { get; }
        
        #endregion
        
        #region Constructors
        
        public NotificationBirthdayCardsViewModel(string id, string firstname, string lastname)
        {
            // All three arguments must be non-null; otherwise the constructor throws
            // ArgumentNullException before any state is set.
            ArgumentNullException.ThrowIfNull(id);
            ArgumentNullException.ThrowIfNull(firstname);
            ArgumentNullException.ThrowIfNull(lastname);
            FirstName = firstname;
            LastName = lastname;
            CardViews = [
                new Home.HomeCardViewViewModel(Postcard.PostcardCardType.Photo, Postcard.PostcardCardType.Video, true) { Title = L.home_send_photo, BackgroundImageName = "happy_birthday_simple_photo" },
                new Home.HomeCardViewViewModel(Postcard.PostcardCardType.MultiPhoto, Postcard.PostcardCardType.Video, true) { Title = L.home_send_multi_photo, BackgroundImageName = "multi_photo" }];
            
            // Merges SendPhoto and SendVideo of every card into one stream, so subscribers receive
            // each card-type choice from either card. The list is captured here, so assigning a
            // new CardViews later does not change what Send emits.
            this.Send = Observable.Merge(CardViews.Select(cv => Observable.Merge(
                cv.SendPhoto.Select(type => type), 
                cv.SendVideo.Select(type => type))
            .Select(cardType => new Postcard.PostcardCardTypeViewModel() { Type = cardType, ContactId = id })));
        }
        #endregion
    }
}
