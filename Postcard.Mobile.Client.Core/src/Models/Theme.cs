/*
 * Exposes named theme values as static integer properties written in decimal, unlike FlatColor's
 * hexadecimal literals.
 */
namespace Postcard.Mobile.Client.Core.Models
{
    public static class Theme
    {
        #region Public Properties

        /// <summary>
        /// Each getter returns a fixed literal on every call. Being properties rather than const
        /// fields, these values cannot serve as compile-time constants.
        /// </summary>
        public static int Red => 15672887;

        public static int ExtraLightGray => 15921906;

        public static int VeryLightGray => 16250871;

        public static int LightGray => 15263976;

        public static int LightGray1 => 11053224;

        public static int Gray => 7434355;

        public static int DarkGray => 3948875;

        public static int OrangeWarning => 16743975;

        public static int CityLights => 14673130;

        public static int TwinkleBlue => 13555424;

        public static int AntiFlashWhite => 15856374;

        #endregion
    }
}
