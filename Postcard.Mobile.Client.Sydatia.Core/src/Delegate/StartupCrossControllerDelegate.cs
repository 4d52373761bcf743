/*
 * Startup routing to the tutorial or the home screen.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Delegate
{
    public interface StartupCrossControllerDelegate
    {
        void GoToTutorial();

        void GoToHome();
    }
}
