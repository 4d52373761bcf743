using System.Globalization;
using Quaritro.Xamarin.Localize.Abstractions;

namespace Quaritro.Xamarin.Localize
{
    /// <summary>
    /// Takes the device culture (the process UI culture) and makes it the culture of this thread
    /// and of every thread started later, so resource lookups and formatting follow the device.
    /// </summary>
    public class DefaultLocalize : ILocalize
    {
        public CultureInfo GetCurrentCultureInfo()
        {
            return CultureInfo.CurrentUICulture;
        }

        public void SetLocale(CultureInfo cultureInfo)
        {
            CultureInfo.DefaultThreadCurrentCulture = cultureInfo;
            CultureInfo.DefaultThreadCurrentUICulture = cultureInfo;
            CultureInfo.CurrentCulture = cultureInfo;
            CultureInfo.CurrentUICulture = cultureInfo;
        }
    }
}
