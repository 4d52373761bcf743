/*
 * Stores an item's image and thumbnail names, formats each with a language code fixed at
 * construction, and joins each to BaseUrl when it is read. Because the joining happens in the
 * getters, BaseUrl may be set before or after Image and Thumbnail.
 */
using System;
using System.Globalization;
using System.Linq;
using Quaritro.Xamarin.CrossPlatform;
using Flurl;
using Microsoft.Extensions.DependencyInjection;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;

namespace Postcard.Mobile.Client.Sydatia.Core.Models.Resources
{
    public class ResourceItem
    {
        public string BaseUrl { get; set; }
        private string _image;
        public string Image
        {
            // Returns null while BaseUrl is null; otherwise Flurl returns BaseUrl with the stored
            // name added as a path segment.
            get { return BaseUrl?.AppendPathSegment(_image); }
            // The value is formatted with the language as {0}, so "img_{0}.png" with language "fr"
            // is stored as "img_fr.png". A value without a placeholder is stored unchanged, a null
            // value throws ArgumentNullException, and stray braces throw FormatException.
            set { _image = string.Format(value, _isoLangue); }
        }

        private string _thumbnail;

        public string Thumbnail
        {
            get { return BaseUrl?.AppendPathSegment(_thumbnail); }
            set { _thumbnail = string.Format(value, _isoLangue); }
        }

        /// <summary>
        /// The code is set once in the constructor, so a culture change afterwards does not affect
        /// items that already exist.
        /// </summary>
        private string _isoLangue { get; set; }

        public ResourceItem()
        {
            _isoLangue = IsoLanguage();
        }

        private string IsoLanguage()
        {
            // IAppConfigurationService must be registered before any ResourceItem is constructed.
            var appconfiguration = ServiceLocator.Current.GetService<IAppConfigurationService>();
            var currentCulture = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
            // The culture code is upper-cased only for the lookup, so "fr" matches an "FR" entry
            // and "fr" is returned, while a lower-case entry would not match.
            if (appconfiguration.AvailableLanguages.Contains(currentCulture.ToUpper()))
                return currentCulture;

            // Falls back to the first configured language, keeping its list casing: a "de" device
            // with "FR" and "NL" available gets "FR". First() throws if the list is empty.
            return appconfiguration.AvailableLanguages.First();
        }
    }
}
