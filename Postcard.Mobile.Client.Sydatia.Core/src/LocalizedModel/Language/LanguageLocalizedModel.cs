/*
 * Exposes LanguageCode, which returns the L.language entry on each access rather than reading the
 * device culture.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Language
{
    public class LanguageLocalizedModel
    {
        public string LanguageCode => L.language;
    }
}
