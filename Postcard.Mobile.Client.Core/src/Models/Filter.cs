/*
 * Pairs a title with a FilterType value, which keeps its default until it is set.
 */
namespace Postcard.Mobile.Client.Core.Models
{
    public class Filter
    {
        #region Public Properties

        public string Title { get; set; }

        public FilterType FilterType { get; set; }

        #endregion
    }
}
