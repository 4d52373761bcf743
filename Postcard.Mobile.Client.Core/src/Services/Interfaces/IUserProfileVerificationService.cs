/*
 * Profile verification paired with a nullable delegate. The service exposes verify, accept, refuse
 * and consult actions. The delegate interface receives alert, continue, consult-with-URL and
 * refused callbacks.
 */
namespace Postcard.Mobile.Client.Core.Services.Interfaces;

public interface IUserProfileVerificationService
{
    IUserProfileVerificationServiceDelegate? Delegate { get; set; }
    public Task UserProfileVerificationAsync();
    public Task AcceptCGUAsync();
    public Task OnRefuseAsync();
    public void OnConsult();
}

public interface IUserProfileVerificationServiceDelegate
{
    void OnShouldShowAlertAcceptCGU();
    void OnShouldShowAlertNeedUpdateProfile();
    void OnContinue();
    void OnConsultCGU(string cguUrl);
    void OnRefused();
}
