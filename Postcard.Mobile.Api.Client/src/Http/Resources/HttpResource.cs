/*
 * Base of every API resource: it turns a relative path and an optional URL transform into a GET,
 * POST, PUT or DELETE on the owning client's HttpClient, then wraps the reply in
 * HttpResourceResponse. Each verb has a short overload that uses the identity factory, so the
 * request goes to RelativeUri itself. A full overload takes urlFactory, which receives RelativeUri
 * and returns the final path. Bodies are written with the configuration's default formatter unless
 * one is passed. No call here checks the status code, which is left to the Response helpers.
 */
using Postcard.Mobile.Api.Client.Http.Resources.Response;
using System.Net.Http;
using System.Net.Http.Formatting;

namespace Postcard.Mobile.Api.Client.Http.Resources
{
	public abstract class HttpResource
	{
		protected HttpPostcardClient Client { get; }

		/// <summary>
		/// Read through Client on every access, so all resources use the one HttpClient their
		/// client was built with.
		/// </summary>
		protected HttpClient HttpClient
		{
			get { return Client.HttpClient; }
		}

		/// <summary>
		/// Path prefix such as api/account, handed to every urlFactory as its input.
		/// </summary>
		public string RelativeUri { get; }

		protected HttpResource(HttpPostcardClient client, string relativeUri)
		{
			Client = client;

			RelativeUri = relativeUri;
		}

		protected MediaTypeFormatter DefaultMediaTypeFormatter()
		{
			return Client.Configuration.DefaultMediaTypeFormatter;
		}

		protected IEnumerable<MediaTypeFormatter> MediaTypeFormatters()
		{
			return Client.Configuration.MediaTypeFormatters;
		}

		/// <summary>
		/// A null formatter list falls back to the configuration's list, so later body reads always
		/// have formatters.
		/// </summary>
		protected HttpResourceResponse _Response(HttpResponseMessage response, IEnumerable<MediaTypeFormatter> resultMediaTypeFormatters, CancellationToken cancellationToken)
		{
			return new HttpResourceResponse(
				this,
				response,
				resultMediaTypeFormatters ?? MediaTypeFormatters(),
				cancellationToken);
		}

		protected Task<HttpResourceResponse> _GetAsync(
			IEnumerable<MediaTypeFormatter>? resultMediaTypeFormatters = null,
			CancellationToken cancellationToken = default)
		{
			// Passes null as the request adapter, so the message is sent as built.
			return _GetAsync(IdentityUrlFactory, resultMediaTypeFormatters, null!, cancellationToken);
		}

		protected async Task<HttpResourceResponse> _GetAsync(
			Func<string, string> urlFactory,
			IEnumerable<MediaTypeFormatter>? resultMediaTypeFormatters = null,
			Action<HttpRequestMessage>? requestAdapter = null,
			CancellationToken cancellationToken = default)
		{
			var httpRequestMessage = new HttpRequestMessage(HttpMethod.Get, urlFactory(RelativeUri));
			{
				// Runs after the URL is set and before sending, so an adapter can add headers to
				// this one request without touching the client's default headers.
				requestAdapter?.Invoke(httpRequestMessage);

				var response = await HttpClient.SendAsync(httpRequestMessage, cancellationToken);

				return _Response(response, resultMediaTypeFormatters, cancellationToken);
			}
		}

		protected Task<HttpResourceResponse> _PostAsync(
			CancellationToken cancellationToken = default)
		{
			// The cast makes the call bind to the formatter overload below rather than the
			// HttpContent one, and that overload sends EmptyContent.
			return _PostAsync(IdentityUrlFactory, (MediaTypeFormatter?)null, null!, cancellationToken);
		}

		protected Task<HttpResourceResponse> _PostAsync(
			Func<string, string> urlFactory,
			MediaTypeFormatter? requestMediaTypeFormatter = null,
			IEnumerable<MediaTypeFormatter>? resultsMediaTypeFormatters = null,
			CancellationToken cancellationToken = default)
		{
			// Sends the shared zero-length EmptyContent instead of serializing anything.
			return _PostAsync(urlFactory, EmptyContent, resultsMediaTypeFormatters, cancellationToken);
		}

		protected Task<HttpResourceResponse> _PostAsync<TModel>(
			TModel? item,
			MediaTypeFormatter? requestMediaTypeFormatter = null,
			IEnumerable<MediaTypeFormatter>? resultsMediaTypeFormatters = null,
			CancellationToken cancellationToken = default)
		{
			return _PostAsync(IdentityUrlFactory, item, requestMediaTypeFormatter, resultsMediaTypeFormatters, cancellationToken);
		}

		protected async Task<HttpResourceResponse> _PostAsync<TModel>(
			Func<string, string> urlFactory,
			TModel? item,
			MediaTypeFormatter? requestMediaTypeFormatter = null,
			IEnumerable<MediaTypeFormatter>? resultsMediaTypeFormatters = null,
			CancellationToken cancellationToken = default)
		{
			// Writes item with the given formatter or the configuration's default;
			// ConfigureAwait(false) lets the rest of the method run off the caller's context.
			var response = await HttpClient.PostAsync(urlFactory(RelativeUri), item, requestMediaTypeFormatter ?? DefaultMediaTypeFormatter(), cancellationToken).ConfigureAwait(false);

			return _Response(response, resultsMediaTypeFormatters, cancellationToken);
		}

		protected async Task<HttpResourceResponse> _PostAsync(
			Func<string, string> urlFactory,
			HttpContent httpContent,
			IEnumerable<MediaTypeFormatter>? resultsMediaTypeFormatters = null,
			CancellationToken cancellationToken = default)
		{
			// Sends prepared content such as multipart or stream content as is, with no formatter
			// involved.
			var response = await HttpClient.PostAsync(urlFactory(RelativeUri), httpContent, cancellationToken).ConfigureAwait(false);

			return _Response(response, resultsMediaTypeFormatters, cancellationToken);
		}

		protected Task<HttpResourceResponse> _DeleteAsync(
			IEnumerable<MediaTypeFormatter>? resultMediaTypeFormatters = null,
			CancellationToken cancellationToken = default)
		{
			return _DeleteAsync(IdentityUrlFactory, resultMediaTypeFormatters, cancellationToken);
		}

		protected async Task<HttpResourceResponse> _DeleteAsync(
			Func<string, string> urlFactory,
			IEnumerable<MediaTypeFormatter>? resultMediaTypeFormatters = null,
			CancellationToken cancellationToken = default)
		{
			// DELETE has no body, so only the URL and the result formatters matter.
			var response = await HttpClient.DeleteAsync(urlFactory(RelativeUri), cancellationToken).ConfigureAwait(false);

			return _Response(response, resultMediaTypeFormatters, cancellationToken);
		}

		protected Task<HttpResourceResponse> _PutAsync<TModel>(
			TModel? item,
			MediaTypeFormatter? requestMediaTypeFormatter = null,
			IEnumerable<MediaTypeFormatter>? resultMediaTypeFormatters = null,
			CancellationToken cancellationToken = default)
		{
			return _PutAsync(IdentityUrlFactory, item, requestMediaTypeFormatter, resultMediaTypeFormatters, cancellationToken);
		}

		protected async Task<HttpResourceResponse> _PutAsync<TModel>(
			Func<string, string> urlFactory,
			TModel? item,
			MediaTypeFormatter? requestMediaTypeFormatter = null,
			IEnumerable<MediaTypeFormatter>? resultMediaTypeFormatters = null,
			CancellationToken cancellationToken = default)
		{
			// Same as the typed POST, but with PUT.
			var response = await HttpClient.PutAsync(urlFactory(RelativeUri), item, requestMediaTypeFormatter ?? DefaultMediaTypeFormatter(), cancellationToken).ConfigureAwait(false);

			return _Response(response, resultMediaTypeFormatters, cancellationToken);
		}

		/// <summary>
		/// One zero-byte content instance shared by every body-less POST.
		/// </summary>
		private static readonly HttpContent EmptyContent = new ByteArrayContent(Array.Empty<byte>());
		/// <summary>
		/// Returns the path unchanged, so the short overloads hit RelativeUri exactly.
		/// </summary>
		private static readonly Func<string, string> IdentityUrlFactory = s => s;
    }
}
