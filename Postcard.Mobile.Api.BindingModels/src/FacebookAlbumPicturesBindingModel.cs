/*
 * Holds a sequence of album picture items together with two plain strings, Before and After, that
 * are stored alongside the list.
 */
using System.Collections.Generic;

namespace Postcard.Mobile.Api.BindingModels
{
    public class FacebookAlbumPicturesBindingModel
    {
        public IEnumerable<FacebookAlbumPicturesItemBindingModel> FacebookAlbumPicturesItems { get; set; }
        public string Before { get; set; }
        public string After { get; set; }
    }
}
