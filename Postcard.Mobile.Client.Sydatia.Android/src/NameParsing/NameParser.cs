/*
 * Splits a name on spaces, takes a known title off the front and a known suffix off the end, then
 * reads the given name, middle names and surname from the words left.
 */
namespace NameParsing
{
	/// <summary>
	/// Splits a person's display name ("Dr. Ada Byron Lovelace Jr.") into its parts.
	/// </summary>
	public static class NameParser
	{
		private static readonly string[] Prefixes = { "mr", "mrs", "ms", "miss", "dr", "prof", "m", "mme", "mlle" };
		private static readonly string[] Suffixes = { "jr", "sr", "ii", "iii", "iv" };

		public static NameParts ParseName(this string displayName)
		{
			var words = (displayName ?? string.Empty).Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
			var parts = new NameParts();
			// A lone word is never taken as a title or suffix, so "Dr" on its own becomes the
			// given name.
			if (words.Count > 1 && Prefixes.Contains(words[0].TrimEnd('.').ToLowerInvariant()))
			{
				parts.Prefix = words[0];
				words.RemoveAt(0);
			}

			if (words.Count > 1 && Suffixes.Contains(words[^1].TrimEnd('.').ToLowerInvariant()))
			{
				parts.Suffix = words[^1];
				words.RemoveAt(words.Count - 1);
			}

			parts.GivenName = words.FirstOrDefault() ?? string.Empty;
			parts.Surname = words.Count > 1 ? words[^1] : string.Empty;
			parts.MiddleName = words.Count > 2 ? string.Join(' ', words.Skip(1).Take(words.Count - 2)) : string.Empty;
			return parts;
		}
	}
}
