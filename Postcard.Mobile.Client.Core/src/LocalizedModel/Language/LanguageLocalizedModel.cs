/*
 * Exposes a language code text that is read again from L on every property access.
 */
namespace Postcard.Mobile.Client.Core.LocalizedModel.Language
{
    public class LanguageLocalizedModel
    {
        public string LanguageCode => L.language;
    }
}
