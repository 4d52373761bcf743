/*
 * A ResourceItem subtype that adds nothing. Construction still resolves the language through the
 * base constructor.
 */
namespace Postcard.Mobile.Client.Core.Models.Resources
{
    public class Sticker : ResourceItem
    {
        public Sticker()
        {
        }
    }
}
