/*
 * A sticker-specific ResourceVersion that adds nothing beyond Filename.
 */
namespace Postcard.Mobile.Client.Core.Models.Resources
{
    public class StickersVersion : ResourceVersion
    {
        public StickersVersion()
        {
        }
    }
}
