/*
 * Maps the device's Java default locale to a .NET CultureInfo and computes it once per process.
 */
using System.Globalization;
using Android.App;
using Locale = Java.Util.Locale;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Extension;

public static class LocalizationHelper
{
    public static CultureInfo CurrentCulture => _currentCultureLazy.Value;
    
    private static readonly Lazy<CultureInfo> _currentCultureLazy = new(() =>
    {
        try
        {
            // A Java locale such as de_CH becomes de-CH. If .NET does not know that culture, the
            // catch falls back to the language alone, here de.
            return CultureInfo.GetCultureInfo(Locale.Default.ToString().Replace('_', '-'));
        }
        catch (CultureNotFoundException)
        {
            return CultureInfo.GetCultureInfo(Locale.Default.Language);
        }
    });
}
