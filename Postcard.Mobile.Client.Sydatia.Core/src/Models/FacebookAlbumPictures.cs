/*
 * Holds a sequence of album picture items plus two strings, Before and After, stored alongside
 * them without interpretation here.
 */
using System.Collections.Generic;

namespace Postcard.Mobile.Client.Sydatia.Core.Models
{
    public class FacebookAlbumPictures
    {
        public IEnumerable<FacebookAlbumPicturesItem> FacebookAlbumPicturesItems { get; set; }
        public string Before { get; set; }
        public string After { get; set; }
    }
}
