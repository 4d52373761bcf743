/*
 * A sticker group that keeps the base constructor's empty title and empty item list, unlike
 * OverlaySubject's seeded item.
 */
namespace Postcard.Mobile.Client.Core.Models.Resources
{
    public class StickerSubject : ResourceSubject<Sticker>
    {
        public StickerSubject() : base()
        {
        }
    }
}
