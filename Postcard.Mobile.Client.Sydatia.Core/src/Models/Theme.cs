/*
 * Exposes fixed integer constants as static get-only properties. Each getter returns the same
 * literal on every call, and there is no setter or backing field, so nothing can change them at
 * run time.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Models
{
    public static class Theme
    {
        public static int Red { get { return 15672887; } }
        public static int ExtraLightGray { get { return 15921906; } }
        public static int VeryLightGray { get { return 16250871; } }
        public static int LightGray { get { return 15263976; } }
        public static int LightGray1 { get { return 11053224; } }
        public static int Gray { get { return 7434355; } }
        public static int DarkGray { get { return 3948875; } }
        public static int OrangeWarning { get { return 16743975; } }
        public static int CityLights { get { return 14673130; }}
        public static int TwinkleBlue { get { return 13555424; }}
        public static int AntiFlashWhite { get {return 15856374;}}
    }
}
