/*
 * Plain holder for the separate parts of a person's name.
 */
namespace NameParsing
{
	public class NameParts
	{
		public string GivenName { get; set; }

		public string MiddleName { get; set; }

		public string Prefix { get; set; }

		public string Suffix { get; set; }

		public string Surname { get; set; }
	}
}
