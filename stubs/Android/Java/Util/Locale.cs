// Stand-in for the Android platform on this machine: a language and country; the default one is this machine's current culture (English when it names none).
using System.Globalization;

namespace Java.Util;

public sealed class Locale : Java.Lang.Object
{
    private readonly string country;

    private Locale(string language, string country)
    {
        Language = language;
        this.country = country;
    }

    public static Locale Default
    {
        get
        {
            var culture = CultureInfo.CurrentCulture;
            if (culture.Equals(CultureInfo.InvariantCulture))
            {
                return new Locale("en", string.Empty);
            }

            var country = culture.IsNeutralCulture ? string.Empty : new RegionInfo(culture.Name).TwoLetterISORegionName;
            return new Locale(culture.TwoLetterISOLanguageName, country);
        }
    }

    public string Language { get; }

    // As Java writes it: "de_CH", or "de" without a country.
    public override string ToString() => country.Length == 0 ? Language : $"{Language}_{country}";
}
