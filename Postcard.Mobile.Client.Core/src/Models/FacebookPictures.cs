/*
 * Wraps a sequence of picture variants that is null until assigned.
 */
using System.Collections.Generic;

namespace Postcard.Mobile.Client.Core.Models
{
	public class FacebookPictures
	{
		#region Public Properties

		public IEnumerable<FacebookPictureItem> Pictures { get; set; }

		#endregion
	}
}
