using Newtonsoft.Json;

namespace Quaritro.Facebook.Api.Client.BindingModel {
    public class FacebookAlbumItemBindingModel {
        public string Name { get; set; }

        public string Privacy { get; set; }

        public int Count { get; set; }

        public string Id { get; set; }

        // The Graph API returns the cover as a photo object; only its id is kept for the callers.
        [JsonProperty(PropertyName = "cover_photo")]
        public FacebookAlbumPicturesItemBindingModel CoverPhoto { get; set; }

        public string CoverId => CoverPhoto?.Id;
    }
}
