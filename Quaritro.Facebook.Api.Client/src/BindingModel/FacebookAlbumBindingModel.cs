/*
 * Deserialization target for an album list whose albums arrive under the JSON key "data".
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quaritro.Facebook.Api.Client.BindingModel {
    public class FacebookAlbumBindingModel {
        [JsonProperty(PropertyName = "data")]
        public List<FacebookAlbumItemBindingModel> FacebookAlbumItems { get; set; }
    }
}
