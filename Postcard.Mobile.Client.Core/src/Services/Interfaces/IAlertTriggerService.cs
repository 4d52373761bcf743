/*
 * Single yes/no query deciding whether to propose adding a video.
 */
namespace Postcard.Mobile.Client.Core.Services.Interfaces
{
	public interface IAlertTriggerService
	{
		bool ShouldShowAlertProposingToAddVideo();
	}
}
