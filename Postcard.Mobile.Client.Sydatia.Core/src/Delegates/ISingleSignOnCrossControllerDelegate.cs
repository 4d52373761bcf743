/*
 * Single sign-on outcomes sent to the controller: success, unverified email, OnShowGcm.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Delegates;

public interface ISingleSignOnCrossControllerDelegate
{
    void OnLoginSuccess();

    void OnEmailNotVerified(string message);

    void OnShowGcm();
}
