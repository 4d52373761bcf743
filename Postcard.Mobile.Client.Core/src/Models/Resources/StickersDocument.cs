/*
 * Binds ResourceDocument to sticker subjects and sticker items without adding members.
 */
namespace Postcard.Mobile.Client.Core.Models.Resources
{
    public class StickersDocument : ResourceDocument<StickerSubject, Sticker>
    {
        public StickersDocument() : base()
        {
        }
    }
}
