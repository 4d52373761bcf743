/*
 * Wraps one HttpClient and its configuration and exposes the API as resource objects, each bound
 * to a path prefix under the client's base address. Every resource reaches the HttpClient and the
 * formatters back through this instance, so they share its handlers, headers and language.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using Postcard.Mobile.Api.Client.Http.Configuration;
using Postcard.Mobile.Api.Client.Http.Resources;
using Postcard.Mobile.Api.Client.Http.Resources.Interfaces;

namespace Postcard.Mobile.Api.Client.Http
{
	public class HttpPostcardClient : IPostcardClient
	{
		public HttpClient HttpClient { get; }

		public HttpPostcardClientConfiguration Configuration { get; }

		public IAccountHttpResource Account { get; }
		public IHitHttpResource Hit { get; }
		public ICardHttpResource Card { get; }
		public ICardApiHttpResource CardApi { get; }
		public IShareHttpResource Share { get; }
		public IVideoHttpResource Video { get; }
		public IResourcesHttpResource Overlays { get; }
		public IResourcesHttpResource Stickers { get; }
		public IContactHttpResource Contacts { get; }
		public IRemoteAppConfigHttpResource RemoteAppConfig { get; }

		public HttpPostcardClient(HttpClient httpClient, HttpPostcardClientConfiguration configuration)
		{
			HttpClient = httpClient;
			Configuration = configuration;

			// Sets Accept-Language on the shared client's default headers, so every request from
			// every resource carries Configuration.ISOLanguage; building a second instance over
			// the same HttpClient adds another value.
			HttpClient.DefaultRequestHeaders.AcceptLanguage.Add(new StringWithQualityHeaderValue(Configuration.ISOLanguage));

			Account = new AccountHttpResource(this, "api/account");
			Hit = new HitHttpRessource(this, "api");
			Card = new CardHttpResource(this, "api/card");
			// Card and CardApi share the api/card prefix and differ only in the calls they expose.
			CardApi = new CardApiHttpResource(this, "api/card");
			Share = new ShareHttpResource(this, "api/share");
			Video = new VideoHttpResource(this, "api/video");
			Overlays = new ResourcesHttpResource(this, "api/overlays");
			Stickers = new ResourcesHttpResource(this, "api/stickers");
			Contacts = new ContactHttpResource(this, "api/contacts");
			RemoteAppConfig = new RemoteAppConfigHttpResource(this, "api/config");
		}
	}
}
