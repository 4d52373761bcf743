/*
 * Picks the translation that matches the current culture's two-letter language code, upper-cased.
 * For example, culture de-CH gives "DE" and returns property.DE. Any unlisted language falls back
 * to French.
 */
using Postcard.Mobile.Api.BindingModels;
using System.Globalization;

namespace Postcard.Mobile.Client.Sydatia.Core.Helpers;

public static class LocalizedPropertyExtension
{
    public static string Localized(this LocalizedPropertyBindingModel property)
    {
        var currentCulture = CultureInfo.CurrentCulture.TwoLetterISOLanguageName.ToUpper();

        return currentCulture switch
        {
            "FR" => property.FR,
            "NL" => property.NL,
            "EN" => property.EN,
            "DE" => property.DE,
            "LB" => property.LB,
            "AR" => property.AR,
            _ => property.FR
        };
    }
}
