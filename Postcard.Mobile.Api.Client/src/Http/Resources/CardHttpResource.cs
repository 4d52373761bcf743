/*
 * Uploads card packages and photos to api/card endpoints and sends videos straight to blob storage
 * through the Azure SDK, outside the API's HttpClient.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using Azure.Storage.Blobs;
using Flurl;
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Api.Client.Http.Resources.Interfaces;
using Postcard.Mobile.Api.Client.Http.Resources.Response;

namespace Postcard.Mobile.Api.Client.Http.Resources
{
	public class CardHttpResource : HttpResource, ICardHttpResource
	{
		public CardHttpResource(HttpPostcardClient client, string relativeUri) : base(client, relativeUri)
		{
		}

		public Task<string> UploadCardsAsync(MultipartFormDataContent multipartFormDataContent, HitServerBindingModel hit, CancellationToken cancellationToken)
		{
			// Flurl's SetQueryParams turns the hit model's public properties into query
			// parameters, and the body is read back as a string through the configured formatters.
			return _PostAsync(baseUri => baseUri.AppendPathSegment("Upload").SetQueryParams(hit), multipartFormDataContent, null, cancellationToken).As<string>();
		}

		public async Task<int> UploadPhotoAsync(byte[] bytes, CancellationToken cancellationToken = default)
		{
			// The stream wraps the array without copying it and is disposed only after the awaited
			// upload completes.
			using var photoStream = new MemoryStream(bytes);

			return await UploadPhotoAsync(photoStream, cancellationToken);
		}

		public Task<int> UploadPhotoAsync(Stream photoStream, CancellationToken cancellationToken = default)
		{
			var content = new StreamContent(photoStream);
			content.Headers.ContentType = new MediaTypeHeaderValue("image/jpeg");

			// The body is parsed with int.Parse, so a non-numeric answer throws FormatException.
			return _PostAsync(baseUri => baseUri.AppendPathSegment("Photo"), content, null, cancellationToken).AsInt();
		}

		public async Task UploadVideoAsync(string path, string connectionString, CancellationToken cancellationToken = default)
		{
			// connectionString is parsed as an absolute blob Uri, not as a key=value connection
			// string, and overwrite is true, so an existing blob is replaced; the cookie and
			// connectivity handlers do not take part.
			await new BlobClient(new Uri(connectionString)).UploadAsync(path, true, cancellationToken);
		}
	}
}
