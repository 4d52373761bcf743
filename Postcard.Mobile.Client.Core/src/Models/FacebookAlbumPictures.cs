/*
 * Holds a sequence of album picture entries along with two string markers, Before and After. All
 * three are null until set.
 */
using System.Collections.Generic;

namespace Postcard.Mobile.Client.Core.Models
{
	public class FacebookAlbumPictures
	{
		#region Public Properties

		public IEnumerable<FacebookAlbumPicturesItem> FacebookAlbumPicturesItems { get; set; }

		public string Before { get; set; }

		public string After { get; set; }

		#endregion
	}
}
