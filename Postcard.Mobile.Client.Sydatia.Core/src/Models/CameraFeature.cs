/*
 * Plain model pairing a display title and an icon string with the PostcardBottomSourceType value
 * it carries.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Models
{
    public class CameraFeature
    {
        public string Title { get; set; }
        public string Icone { get; set; }
        public Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.PostcardBottomSourceType PostcardBottomSourceType { get; set; }
    }
}
