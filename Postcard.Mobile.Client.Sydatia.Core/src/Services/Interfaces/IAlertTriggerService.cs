/*
 * Declares a single bool check on whether to propose adding a video.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;

public interface IAlertTriggerService
{
    bool ShouldShowAlertProposingToAddVideo();
}
