/*
 * Called when the splash screen is skipped.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Delegate
{
    public interface ISplashCrossControllerDelegate
    {
        void Skip();
    }
}
