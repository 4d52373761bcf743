/*
 * Holds one picture's Id, name and CreatedTime values.
 */
using System;

namespace Postcard.Mobile.Client.Sydatia.Core.Models
{
    public class FacebookAlbumPicturesItem
    {
        public string Id { get; set; }
        public string name { get; set; }
        public DateTime CreatedTime { get; set; }
    }
}
