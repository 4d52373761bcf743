/*
 * Describes one album by its name, privacy value, item count, identifier and cover identifier. All
 * are settable and have no defaults.
 */
namespace Postcard.Mobile.Client.Core.Models
{
	public class FacebookAlbumItem
	{
		#region Public Properties

		public string Name { get; set; }

		public string Privacy { get; set; }

		public int Count { get; set; }

		public string Id { get; set; }

		public string CoverId { get; set; }

		#endregion
	}
}
