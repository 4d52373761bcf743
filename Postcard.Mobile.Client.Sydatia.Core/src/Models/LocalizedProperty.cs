/*
 * Holds one string per language key, FR, NL and EN, each null unless set.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Models
{
    public class LocalizedProperty
    {
        public string FR { get; set; }
        public string NL { get; set; }
        public string EN { get; set; }
    }
}
