/*
 * Reads and applies the culture used by the app, as UseLocalize does.
 */
using System.Globalization;

namespace Quaritro.Xamarin.Localize.Abstractions
{
    public interface ILocalize
    {
        CultureInfo GetCurrentCultureInfo();

        void SetLocale(CultureInfo cultureInfo);
    }
}
