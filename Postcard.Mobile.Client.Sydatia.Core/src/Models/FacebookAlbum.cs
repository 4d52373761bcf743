/*
 * Wrapper holding a sequence of FacebookAlbumItem entries, null until assigned.
 */
using System.Collections.Generic;

namespace Postcard.Mobile.Client.Sydatia.Core.Models
{
    public class FacebookAlbum
    {
        public IEnumerable<FacebookAlbumItem> FacebookAlbumItems { get; set; }
    }
}
