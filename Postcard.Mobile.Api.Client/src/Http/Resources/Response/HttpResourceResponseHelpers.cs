/*
 * Extension methods that turn an HttpResourceResponse into a typed result. Each reader comes in
 * two forms: one on Task<HttpResourceResponse>, which a resource chains straight onto _GetAsync or
 * _PostAsync, and an Async one on the already awaited response. By default each calls
 * EnsureSuccessStatusCode first, mapping failure codes to exceptions; passing false reads the body
 * whatever the status. Objects are read through the response's formatters, while strings, streams
 * and numbers come straight from the raw content.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Http.Formatting;
using System.Threading.Tasks;
using Postcard.Mobile.Api.Client.Exceptions;

namespace Postcard.Mobile.Api.Client.Http.Resources.Response
{
	public static class HttpResourceResponseHelpers
	{
		public static HttpResourceResponse EnsureSuccessStatusCode(this HttpResourceResponse response)
		{
			if (!response.HttpResponse.IsSuccessStatusCode)
			{
				// A 401 gives NotLoggedInException, any code of 500 or above gives
				// ServerErrorException, and the rest give RequestFailedException with the number,
				// so a 404 yields "Request failed with status 404".
				throw response.HttpResponse.StatusCode switch
				{
					HttpStatusCode.Unauthorized => new NotLoggedInException(),
					>= HttpStatusCode.InternalServerError => new ServerErrorException(),
					_ => new RequestFailedException($"Request failed with status {(int)response.HttpResponse.StatusCode}")
				};
			}
			
			return response;
		}

		public static async Task<T> As<T>(this Task<HttpResourceResponse> responseTask, bool ensureSuccessStatusCode = true) where T : class
		{
			// Awaiting the request first means send failures, such as the connectivity exception,
			// surface here before any status check.
			var response = await responseTask;

			try
			{
				return await AsAsync<T>(response, ensureSuccessStatusCode);
			}
			catch (Exception)
			{
				// Rethrows with the original stack trace, so the caller sees the same exception
				// AsAsync raised.
				throw;
			}
		}

		public static Task<T> AsAsync<T>(this HttpResourceResponse response, bool ensureSuccessStatusCode = true) where T : class
		{
			if (ensureSuccessStatusCode)
			{
				EnsureSuccessStatusCode(response);
			}

			var mediaTypeFormatters = response.MediaTypeFormatters;

			// Uses the formatter list that _Response filled in from the configuration when the
			// resource passed none, and the stored token cancels the read.
			return response.HttpResponse.Content.ReadAsAsync<T>(mediaTypeFormatters!, response.CancellationToken);
		}

		public static async Task<string> AsString(this Task<HttpResourceResponse> responseTask, bool ensureSuccessStatusCode = true)
		{
			return await AsStringAsync(await responseTask, ensureSuccessStatusCode);
		}

		public static Task<string> AsStringAsync(this HttpResourceResponse response, bool ensureSuccessStatusCode = true)
		{
			if (ensureSuccessStatusCode)
			{
				EnsureSuccessStatusCode(response);
			}

			// ReadAsStringAsync is given no token here, so cancelling does not stop the body read.
			return response.HttpResponse.Content.ReadAsStringAsync();
		}

		public static async Task<Stream> AsStream(this Task<HttpResourceResponse> responseTask, bool ensureSuccessStatusCode = true)
		{
			return await AsStreamAsync(await responseTask, ensureSuccessStatusCode);
		}

		public static Task<Stream> AsStreamAsync(this HttpResourceResponse response, bool ensureSuccessStatusCode = true)
		{
			if (ensureSuccessStatusCode)
			{
				EnsureSuccessStatusCode(response);
			}

			// The caller receives the content stream itself and reads the body from it.
			return response.HttpResponse.Content.ReadAsStreamAsync();
		}

		/// <summary>
		/// Shared path for the numeric readers: the constraint limits T to primitive value types,
		/// and parser turns the raw body text into T.
		/// </summary>
		private static async Task<T> AsPrimitive<T>(this Task<HttpResourceResponse> responseTask, Func<string, T> parser, bool ensureSuccessStatusCode = true)
			where T : struct, IComparable, IComparable<T>, IConvertible, IEquatable<T>, IFormattable
		{
			var response = await responseTask;

			try
			{
				return await AsPrimitiveAsync<T>(response, parser, ensureSuccessStatusCode);
			}
			catch (Exception)
			{
				throw;
			}
		}

		private static async Task<T> AsPrimitiveAsync<T>(this HttpResourceResponse response, Func<string, T> parser, bool ensureSuccessStatusCode = true)
			where T : struct, IComparable, IComparable<T>, IConvertible, IEquatable<T>, IFormattable
		{
			if (ensureSuccessStatusCode)
			{
				EnsureSuccessStatusCode(response);
			}

			var str = await response.HttpResponse.Content.ReadAsStringAsync();

			// The body is parsed as raw text, not through formatters, so 42 becomes 42, while a
			// JSON-quoted "42" with its quote marks makes int.Parse throw FormatException.
			return parser(str);
		}

		public static Task<int> AsInt(this Task<HttpResourceResponse> responseTask, bool ensureSuccessStatusCode = true)
		{
			// int.Parse uses the current culture; only the float readers pin InvariantCulture.
			return responseTask.AsPrimitive(int.Parse, ensureSuccessStatusCode);
		}

		public static Task<int> AsIntAsync(this HttpResourceResponse response, bool ensureSuccessStatusCode = true)
		{
			return response.AsPrimitiveAsync(int.Parse, ensureSuccessStatusCode);
		}

		public static Task<uint> AsUInt(this Task<HttpResourceResponse> responseTask,
			bool ensureSuccessStatusCode = true)
		{
			// Negative text such as "-1" makes uint.Parse throw OverflowException.
			return responseTask.AsPrimitive(uint.Parse, ensureSuccessStatusCode);
		}

		public static Task<uint> AsUIntAsync(this HttpResourceResponse response, bool ensureSuccessStatusCode = true)
		{
			return response.AsPrimitiveAsync(uint.Parse, ensureSuccessStatusCode);
		}

		public static Task<float> AsFloat(this Task<HttpResourceResponse> responseTask,
			bool ensureSuccessStatusCode = true)
		{
			// InvariantCulture keeps the dot as the decimal separator, so "1.5" parses as 1.5 even
			// where the device culture uses a comma.
			return responseTask.AsPrimitive(s => float.Parse(s, CultureInfo.InvariantCulture), ensureSuccessStatusCode);
		}

		public static Task<float> AsFloatAsync(this HttpResourceResponse response, bool ensureSuccessStatusCode = true)
		{
			return response.AsPrimitiveAsync(s => float.Parse(s, CultureInfo.InvariantCulture), ensureSuccessStatusCode);
		}

		public static Task<short> AsShort(this Task<HttpResourceResponse> responseTask,
			bool ensureSuccessStatusCode = true)
		{
			// Values outside -32768 to 32767 make short.Parse throw OverflowException.
			return responseTask.AsPrimitive(short.Parse, ensureSuccessStatusCode);
		}

		public static Task<short> AsShortAsync(this HttpResourceResponse response, bool ensureSuccessStatusCode = true)
		{
			return response.AsPrimitiveAsync(short.Parse, ensureSuccessStatusCode);
		}
	}
}
