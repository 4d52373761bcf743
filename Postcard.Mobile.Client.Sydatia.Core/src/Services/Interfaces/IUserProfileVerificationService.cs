/*
 * Pairs a verification service with a callback interface. The service runs profile verification
 * and handles the accept, refuse and consult choices, and its nullable Delegate may be left unset.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces
{
    public interface IUserProfileVerificationService
    {
        IUserProfileVerificationServiceDelegate? Delegate { get; set; }

        Task UserProfileVerificationAsync();
        Task AcceptCGUAsync();
        Task OnRefuseAsync();
        void OnConsult();
    }

    public interface IUserProfileVerificationServiceDelegate
    {
        void OnShouldShowAlertAcceptCGU();
        void OnShouldShowAlertNeedUpdateProfile();
        void OnContinue();
        void OnConsultCGU(string cguUrl);
        void OnRefused();
    }
}
