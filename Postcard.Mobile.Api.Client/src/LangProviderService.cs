/*
 * Returns the language code given at construction, upper-cased on each call.
 */
namespace Postcard.Mobile.Api.Client;

public class LangProviderService : ILangProviderService
{
    private string Lang { get; } 
        
    public LangProviderService(string lang)
    {
        Lang = lang;
    }

    private string DefaultLanguageOrLanguage()
    {
        // Uses the current culture's casing rules; a null lang makes this throw.
        return Lang.ToUpper();
    }
  
    public string Language()
    {
        return DefaultLanguageOrLanguage();
    }
}
