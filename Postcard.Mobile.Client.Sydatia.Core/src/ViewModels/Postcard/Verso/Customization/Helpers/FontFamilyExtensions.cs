/*
 * Maps the font family enum to the font names registered with the platform, and back.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Maui.Devices;

using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.Verso.Customization.Menu.Options.Models;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.Verso.Customization.Helpers
{
    public static class FontFamilyExtensions
    {
        /// <summary>
        /// The expression-bodied property builds a new dictionary on each access, so the iOS check
        /// for OpenSans runs on every lookup.
        /// </summary>
        private static Dictionary<FontFamily, string> FontFamilyMapping =>
            new()
            {
                { FontFamily.IndieFlower, "IndieFlower" },
                { FontFamily.Lora, "Lora" },
                { FontFamily.OpenSans, DeviceInfo.Platform == DevicePlatform.iOS ? "OpenSans-Regular" : "OpenSans" },
                { FontFamily.Poppins, "Poppins" },
                { FontFamily.NotoSerif, "NotoSerif" },
            };


        public static string ToPlatformName(this FontFamily fontFamily)
        {
            if (FontFamilyMapping.TryGetValue(fontFamily, out var name))
            {
                return name;
            }

            // A family missing from the mapping throws instead of falling back to a default font.
            throw new ArgumentOutOfRangeException(nameof(fontFamily), fontFamily, null);
        }

        public static FontFamily ToFont(this string name)
        {
            // Matches the enum member's name, not the platform name, and returns the default
            // FontFamily value when nothing matches.
            var item =
                FontFamilyMapping
                    .FirstOrDefault(x => x.Key.ToString() == name);
            
            return item.Key;
        }
    }
}
