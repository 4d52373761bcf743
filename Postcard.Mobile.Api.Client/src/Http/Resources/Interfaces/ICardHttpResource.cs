/*
 * Uploads for cards and media. Cards go up as multipart form content together with a hit model and
 * yield a string; photos go up from bytes or a stream and yield an int; videos go up from a file
 * path with a connection string.
 */
using Postcard.Mobile.Api.BindingModels;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Postcard.Mobile.Api.Client.Http.Resources.Interfaces
{
	public interface ICardHttpResource
	{
		/// <summary>
		/// Unlike the other methods here, the cancellation token has no default and must be passed.
		/// </summary>
		Task<string> UploadCardsAsync(MultipartFormDataContent multipartFormDataContent, HitServerBindingModel hit, CancellationToken cancellationToken);
		Task<int> UploadPhotoAsync(byte[] bytes, CancellationToken cancellationToken = default);
		Task<int> UploadPhotoAsync(Stream photoStream, CancellationToken cancellationToken = default);
		Task UploadVideoAsync(string path, string connectionString, CancellationToken cancellationToken = default);
	}
}
