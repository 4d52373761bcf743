/*
 * Describes one album picture by its id, name and creation time. CreatedTime is DateTime.MinValue
 * when it is never set.
 */
using System;

namespace Postcard.Mobile.Client.Core.Models
{
	public class FacebookAlbumPicturesItem
	{
		#region Public Properties

		public string Id { get; set; }

		public string name { get; set; }

		public DateTime CreatedTime { get; set; }

		#endregion
	}
}
