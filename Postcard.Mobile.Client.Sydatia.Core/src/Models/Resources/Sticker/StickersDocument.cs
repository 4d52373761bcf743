/*
 * Binds the generic resource document to sticker subjects and sticker items.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Models.Resources.Sticker
{
    public class StickersDocument : ResourceDocument<StickerSubject, Sticker>
    {
    }
}
