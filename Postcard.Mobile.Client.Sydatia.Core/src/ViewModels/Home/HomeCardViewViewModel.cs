/*
 * One home card whose photo and video commands each log an analytics event and emit the card type
 * to open.
 */
using System.Reactive;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Home;

public class HomeCardViewViewModel : BaseRxViewModel
{

    public HomeCardViewViewModel(Postcard.PostcardCardType photoType, Postcard.PostcardCardType videoType, bool fromBirthdayPopup = false)
    {
        // The birthday popup flag is used only for the analytics event.
        SendPhoto = ReactiveCommand.Create(() =>
        {
            AnalyticsEventService.LogCreateCard(photoType, hasVideo: false, fromBirthdayPopup);
            return photoType;
        });

        // Analytics records photoType with isVideo set to true, while the command emits videoType.
        SendVideo = ReactiveCommand.Create(() =>
        {
            AnalyticsEventService.LogCreateCard(photoType, hasVideo: true, fromBirthdayPopup);
            return videoType;
        });
    }

    public string Title { get; set; }
    public string BackgroundImageName { get; set; }
    
    public ReactiveCommand<Unit, Postcard.PostcardCardType> SendPhoto { get; set; }
    public ReactiveCommand<Unit, Postcard.PostcardCardType> SendVideo { get; set; }
}
