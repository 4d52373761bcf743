/*
 * One picture entry of an album page; "created_time" binds to CreatedTime, and the other
 * properties bind by their own names.
 */
using System;
using Newtonsoft.Json;

namespace Quaritro.Facebook.Api.Client.BindingModel {
    public class FacebookAlbumPicturesItemBindingModel {
        public string Id { get; set; }

        public string Name { get; set; }

        [JsonProperty(PropertyName = "created_time")]
        public DateTime CreatedTime { get; set; }
    }
}
