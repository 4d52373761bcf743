/*
 * Sign-on outcomes: success, email not verified with a message, and OnShowGcm.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Delegate
{
    public interface ISingleSignOnCrossControllerDelegate
    {
        void OnLoginSuccess();

        void OnEmailNotVerified(string message);

        void OnShowGcm();
    }
}
