/*
 * Describes one picture variant by height, width and a source string. Both sizes default to zero.
 */
namespace Postcard.Mobile.Client.Core.Models
{
	public class FacebookPictureItem
	{
		#region Public Properties

		public int Height { get; set; }

		public int Width { get; set; }

		public string Source { get; set; }

		#endregion
	}
}
