/*
 * Supplies the credits screen's title, subtitle, description and buy text, each getter reading its
 * L member on every access.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Credits
{
    public class CreditsLocalizedModel
    {
        public string Title => L.credits_title;
        public string SubTitle => L.credits_subtitle;
        public string Description => L.credits_description;

        public string Buy => L.credits_buy;
    }
}
