/*
 * Reads an existing card's details by order id and downloads arbitrary URLs as streams, through
 * the api/card prefix it shares with CardHttpResource.
 */
using System.Net;
using Flurl;
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Api.Client.Exceptions;
using Postcard.Mobile.Api.Client.Http.Resources.Interfaces;
using Postcard.Mobile.Api.Client.Http.Resources.Response;

namespace Postcard.Mobile.Api.Client.Http.Resources
{
	public class CardApiHttpResource : HttpResource, ICardApiHttpResource
	{
		public CardApiHttpResource(HttpPostcardClient client, string relativeUri) : base(client, relativeUri)
		{
		}

		public async Task<CardDetailsBindingModel> DetailsAsync(string orderId, CancellationToken cancellationToken = default)
		{
			var response = await _GetAsync(baseUri => baseUri.AppendPathSegment(orderId), cancellationToken: cancellationToken);

			// A 404 becomes ResendCardNotAvailableException before the general status check in
			// AsAsync runs, which sets a missing order apart from other failures.
			if (response.HttpResponse.StatusCode == HttpStatusCode.NotFound)
			{
				throw new ResendCardNotAvailableException();
			}

			return await response.AsAsync<CardDetailsBindingModel>();
		}

		public Task<Stream> ReadAsStreamAsync(string url, CancellationToken cancellationToken = default)
		{
			// The factory ignores RelativeUri and uses url as given: a relative url resolves
			// against the HttpClient's base address, and an absolute one replaces it.
			return _GetAsync(_ => url, cancellationToken: cancellationToken).AsStream();
		}
	}
}
