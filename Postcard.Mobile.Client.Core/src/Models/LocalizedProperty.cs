/*
 * Carries three strings under the property names FR, NL and EN, each null until set.
 */
namespace Postcard.Mobile.Client.Core.Models
{
    public class LocalizedProperty
    {
        #region Public Properties

        public string FR { get; set; }

        public string NL { get; set; }

        public string EN { get; set; }

        #endregion
    }
}
