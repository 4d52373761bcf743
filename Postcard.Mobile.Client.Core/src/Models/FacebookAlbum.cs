/*
 * Wraps a sequence of album entries. The sequence is null until it is assigned.
 */
using System.Collections.Generic;

namespace Postcard.Mobile.Client.Core.Models
{
	public class FacebookAlbum
	{
		#region Public Properties

		public IEnumerable<FacebookAlbumItem> FacebookAlbumItems { get; set; }

		#endregion
	}
}
