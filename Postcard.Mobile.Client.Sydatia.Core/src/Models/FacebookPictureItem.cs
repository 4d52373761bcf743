/*
 * One image entry: integer height and width plus a Source string.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Models
{
    public class FacebookPictureItem
    {
        public int Height { get; set; }
        public int Width { get; set; }
        public string Source { get; set; }
    }
}
