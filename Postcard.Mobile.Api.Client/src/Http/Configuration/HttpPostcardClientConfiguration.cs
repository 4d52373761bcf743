/*
 * Holds the client's serialization and language settings. One JSON formatter is both the default
 * and the only entry in the formatter list, and the language is read once from the provider at
 * construction.
 */
using System.Net.Http.Formatting;
using System.Net.Http.Headers;
using Postcard.Mobile.Api.Client.Http.Interfaces;
using Postcard.Mobile.Api.Client.Exceptions;

namespace Postcard.Mobile.Api.Client.Http.Configuration
{
    public class HttpPostcardClientConfiguration
	{
		internal MediaTypeFormatter DefaultMediaTypeFormatter { get; }

		internal IEnumerable<MediaTypeFormatter> MediaTypeFormatters { get; }

		internal string ISOLanguage { get; }

		public HttpPostcardClientConfiguration(ILangProviderService langProviderService)
		{
			DefaultMediaTypeFormatter = new JsonMediaTypeFormatter();

			MediaTypeFormatters = new MediaTypeFormatter[] { DefaultMediaTypeFormatter };
			ISOLanguage = langProviderService.Language();
		}
	}
}
