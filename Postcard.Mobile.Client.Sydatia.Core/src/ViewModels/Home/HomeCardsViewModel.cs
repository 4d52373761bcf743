/*
 * Builds the home section with two card choices and merges every button press from them into one
 * Send stream of card-type parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard;
using ReactiveUI.Fody.Helpers;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Home;

public class HomeCardsViewModel: HomeSectionViewModel
{
    public HomeCardsViewModel()
    {
        // Both cards use Video as their video type, so only the photo type differs between them.
        CardViews = [
            new HomeCardViewViewModel(PostcardCardType.Photo, PostcardCardType.Video)
            {
                Title = L.home_send_photo,
                BackgroundImageName = "simple_photo"
            },
            new HomeCardViewViewModel(PostcardCardType.MultiPhoto, PostcardCardType.Video)
            {
                Title = L.home_send_multi_photo,
                BackgroundImageName = "multi_photo"
            },
        ];

        // Send is built from the list as it stands here; cards assigned to CardViews later do not
        // feed it.
        Send = Observable.Merge(CardViews.Select(cv =>
            Observable.Merge(cv.SendPhoto.Select(type => type),
                cv.SendVideo.Select(type => type))
                .Select(cardType => new PostcardCardTypeViewModel { Type = cardType }
                ))
        );
    }
	
    [Reactive]
    public List<HomeCardViewViewModel> CardViews { get; set; }
    
    public IObservable<ParametersModel> Send { get; }  

    public override string Title => L.home_section_cards_title;
}
