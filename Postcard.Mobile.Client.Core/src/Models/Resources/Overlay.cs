/*
 * A ResourceItem subtype that adds nothing. Its constructor still runs the base language lookup.
 */
namespace Postcard.Mobile.Client.Core.Models.Resources
{
    public class Overlay : ResourceItem
    {
        public Overlay()
        {
        }
    }
}
