/*
 * Reports layout direction and default country for the app. Direction is decided once in the
 * constructor from the current UI culture's two-letter language code. Only Arabic ("ar") is
 * right-to-left, IsLTR is always its opposite, and later culture changes are not picked up.
 */
using System;
using System.Globalization;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Services
{
    public class CultureInfosService : ICultureInfosService
    {
        public CultureInfosService()
        {
            var languageCode = GetCurrentLanguageCode();
            IsRTL = IsArab(languageCode);
            IsLTR = IsNotArab(languageCode);
        }

        public bool IsRTL { get; }

        public bool IsLTR { get; }

        public string DefaultCountryISOCode => "BE";

        public string DefaultCountryName => "Belgium";

        private static Boolean IsArab(string languageCode)
        {
            return languageCode.ToLower().Equals("ar");
        }

        private static Boolean IsNotArab(string languageCode)
        {
            return !IsArab(languageCode);
        }

        private static string GetCurrentLanguageCode()
        {
            return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
        }
    }
}
