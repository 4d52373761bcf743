/*
 * Minimal model holding a single Name string for a customization entry.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Models
{
    public class CustomizationItem
    {
        public string Name { get; set; }
    }
}
