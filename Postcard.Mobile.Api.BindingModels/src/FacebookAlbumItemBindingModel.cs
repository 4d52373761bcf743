/*
 * One album entry: a name, a privacy string, an item count, its own id and the id of its cover.
 */
namespace Postcard.Mobile.Api.BindingModels
{
    public class FacebookAlbumItemBindingModel
    {
        public string Name { get; set; }

        public string Privacy { get; set; }

        public int Count { get; set; }

        public string Id { get; set; }

        public string CoverId { get; set; }
    }
}
