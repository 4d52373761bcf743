/*
 * Album picture entry with an id, a creation time and a lowercase name property that serializes
 * under the key name.
 */
using System;

namespace Postcard.Mobile.Api.BindingModels
{
    public class FacebookAlbumPicturesItemBindingModel
    {
        public string Id { get; set; }

        public string name { get; set; }

        public DateTime CreatedTime { get; set; }
    }
}
