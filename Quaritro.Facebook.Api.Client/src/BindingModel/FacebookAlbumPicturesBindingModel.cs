/*
 * Maps one page of an album's pictures from JSON: the "data" array fills
 * FacebookAlbumPicturesItems, and "paging" holds the cursors for the pages before and after this
 * one.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quaritro.Facebook.Api.Client.BindingModel {
    public class FacebookAlbumPicturesBindingModel {
        [JsonProperty(PropertyName = "data")]
        public List<FacebookAlbumPicturesItemBindingModel> FacebookAlbumPicturesItems { get; set; }

        [JsonProperty(PropertyName = "paging")]
        public FacebookPagingBindingModel Paging { get; set; }

        /// <summary>
        /// Null when the response has no paging or no cursors, because of the null-conditional
        /// chain.
        /// </summary>
        public string Before => Paging?.Cursors?.Before;

        public string After => Paging?.Cursors?.After;
    }
}
