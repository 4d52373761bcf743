/*
 * Card choice callbacks: send a single photo or several photos for a card type, alerts to accept
 * the CGU or update the profile, consulting the CGU by URL, and refusal.
 */
using System;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard;

namespace Postcard.Mobile.Client.Sydatia.Core.Delegate
{
    public interface ICardChoiceCrossControllerDelegate
    {
        void SendMultiPhotoClicked(PostcardCardType step);
        void SendPhotoClicked(PostcardCardType step);
        void OnShouldShowAlertAcceptCGU();
        void OnShouldShowAlertNeedUpdateProfile();
        void OnConsultCGU(string cguUrl);
        void OnRefused();
    }
}
