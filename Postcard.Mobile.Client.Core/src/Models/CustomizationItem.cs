/*
 * A mutable holder for a single name, with no validation or default value.
 */
namespace Postcard.Mobile.Client.Core.Models
{
    public class CustomizationItem
    {
        #region Public Properties

        public string Name { get; set; }

        #endregion
    }
}
