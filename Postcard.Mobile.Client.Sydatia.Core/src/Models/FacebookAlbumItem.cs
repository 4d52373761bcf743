/*
 * Describes one album by its name, privacy string, item count, identifier and cover identifier.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Models
{
    public class FacebookAlbumItem
    {
        public string Name { get; set; }
        public string Privacy { get; set; }
        public int Count { get; set; }
        public string Id { get; set; }
        public string CoverId { get; set; }
    }
}
