/*
 * Builds image and thumbnail URLs for a resource. The setters insert a language code into a format
 * string, and the getters append the result to BaseUrl as a path segment. The language is fixed
 * once, in the constructor, through IAppConfigurationService, so that service must be registered
 * before any item is created.
 */
using Flurl;
using Postcard.Mobile.Client.Core.Services.Interfaces;
using System.Globalization;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using Quaritro.Xamarin.CrossPlatform;

namespace Postcard.Mobile.Client.Core.Models.Resources
{
    public class ResourceItem
    {
        private string _isoLangue { get; set; }
        private string _image;
        private string _thumbnail;

        public string BaseUrl { get; set; }

        public string Image
        {
            // Returns null whenever BaseUrl is null, even if an image has been set.
            get => BaseUrl?.AppendPathSegment(_image);
            set
            {
                // string.Format puts the language into {0}, so "img_{0}.png" with "fr" becomes
                // "img_fr.png". A null value throws ArgumentNullException, and unbalanced braces
                // throw FormatException.
                var newImage = string.Format(value, _isoLangue);
                _image = newImage;
            }
        }

        public string Thumbnail
        {
            get => BaseUrl?.AppendPathSegment(_thumbnail);
            set
            {
                var newThumbnail = string.Format(value, _isoLangue);
                _thumbnail = newThumbnail;
            }
        }

        public ResourceItem()
        {
            _isoLangue = IsoLanguage();
        }

        private string IsoLanguage()
        {
            var appConfig = ServiceLocator.Current.GetService<IAppConfigurationService>();
            var currentLang = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
            // The uppercased two-letter culture code is compared with AvailableLanguages, but the
            // original lowercase code is returned. For example, culture fr matches "FR" and yields
            // "fr".
            if (appConfig.AvailableLanguages.Contains(currentLang.ToUpper()))
                return currentLang;
            // Falls back to the first configured language. First throws InvalidOperationException
            // when the list is empty.
            return appConfig.AvailableLanguages.First();
        }
    }
}
