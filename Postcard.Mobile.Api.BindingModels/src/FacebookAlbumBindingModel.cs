/*
 * Wraps a sequence of album items; the sequence stays null if it is never set.
 */
using System.Collections.Generic;

namespace Postcard.Mobile.Api.BindingModels
{
    public class FacebookAlbumBindingModel
    {
        public IEnumerable<FacebookAlbumItemBindingModel> FacebookAlbumItems { get; set; }
    }
}
