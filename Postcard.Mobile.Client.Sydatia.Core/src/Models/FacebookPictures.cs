/*
 * Wraps a sequence of FacebookPictureItem entries under a Pictures property.
 */
using System.Collections.Generic;

namespace Postcard.Mobile.Client.Sydatia.Core.Models
{
    public class FacebookPictures
    {
        public IEnumerable<FacebookPictureItem> Pictures { get; set; }
    }
}
