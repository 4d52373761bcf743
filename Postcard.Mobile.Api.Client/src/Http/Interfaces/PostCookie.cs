/*
 * Parses a cookie header string into whitespace-free components with lowercase keys. It exposes
 * the authentication value, the path and the expiry read from those components. The expiry is
 * found by trying several compact date formats in turn, and IsCookieExpired compares it with the
 * current UTC time.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Postcard.Mobile.Api.Client.Exceptions;

namespace Postcard.Mobile.Api.Client.Http.Interfaces
{
	public class PostCookie
	{
		public string? Cookie { get; set; }

		public DateTimeOffset? Expires
		{
			get
			{
				var expiresString = Components.GetValueOrDefault("expires");

				if (expiresString is not null)
				{
					foreach (var _dateFormat in _dateFormats)
					{
						var expiresDate = ParseDateString(expiresString, _dateFormat);
						if (expiresDate.HasValue)
						{
							return expiresDate;
						}
					}
				}
				// Reached when there is no expires component or no format matches, so the getter
				// throws instead of returning null.
				throw new PostCookieDecoderException(new PostCookie(Cookie));
			}
		}

		public string Name
		{
			get { return ".aspxauth"; }
		}
		
		public string? Values
		{
			get { return Components.GetValueOrDefault(".aspxauth"); }
		}
		
		public string? Path
		{
			get { return Components.GetValueOrDefault("path"); }
		}

		private Dictionary<string, string> Components { get; set; }

		/// <summary>
		/// These formats contain no spaces because the constructor strips all whitespace from
		/// component values.
		/// </summary>
		private readonly IList<string> _dateFormats = new List<string>
			{
				"ddd,dd'-'MMM'-'yyyyHH':'mm':'ss'GMT'",
				"ddd,ddMMMyyyyHH:mm:ssGMT",
				"ddd,dd-MMM-yyyyHH:mm:ssGMT"
			};

		public PostCookie(string cookie)
		{
			Cookie = cookie;
			Components = new Dictionary<string, string>();
			var cookieComponents = cookie.Split(";");
			foreach (var cookieComponent in cookieComponents)
			{
				var arr = cookieComponent.Split("=");
				// Parts without '=', such as bare flags, are skipped.
				if (arr.Length > 1)
				{
					// Keys are lowercased so lookups like "expires" match any casing. Only the
					// text between the first and second '=' is kept as the value, and a repeated
					// key makes Add throw.
					Components.Add(Regex.Replace(arr[0].ToLower(), @"\s+", ""), Regex.Replace(arr[1], @"\s+", ""));
				}
			}
		}
		public bool IsCookieExpired()
		{
			return !Expires.HasValue ? true : DateTimeOffset.UtcNow > Expires;
		}

		private DateTimeOffset? ParseDateString(string dateString, string format)
		{
			try
			{
				// InvariantCulture lets English day and month names parse whatever the device
				// culture is.
				return DateTimeOffset.ParseExact(dateString, format, CultureInfo.InvariantCulture);
			}
			catch (FormatException)
			{
				return null;
			}
		}

		public override string ToString()
		{
			return "Cookie=" + Cookie;
		}
	}
}
