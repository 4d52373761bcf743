/*
 * Pairs a display title with the FilterType value it represents.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Models
{
    public class Filter
    {
        public string Title { get; set; }
        public FilterType FilterType { get; set; }
    }
}
