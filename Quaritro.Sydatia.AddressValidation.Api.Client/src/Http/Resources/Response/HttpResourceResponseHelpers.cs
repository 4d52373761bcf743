/*
 * Extension methods that turn an HttpResourceResponse into a typed result: AsAsync optionally
 * throws HttpRequestException on a non-success status, then deserializes the body with the
 * formatters and token stored in the response; As does the same for a pending response task.
 */
using System.Net.Http;
using System.Net.Http.Formatting;

namespace Quaritro.Sydatia.AddressValidation.Api.Client.Http.Resources.Response
{
    public static class HttpResourceResponseHelpers
    {
        public static HttpResourceResponse EnsureSuccessStatusCode(this HttpResourceResponse response)
        {
            response.HttpResponse.EnsureSuccessStatusCode();

            return response;
        }

        public static async Task<T> As<T>(this Task<HttpResourceResponse> responseTask, bool ensureSuccessStatusCode = true) where T : class
        {
            // Both awaits run without ConfigureAwait(false), so they resume on the captured
            // context.
            return await AsAsync<T>(await responseTask, ensureSuccessStatusCode);
        }

        public static Task<T> AsAsync<T>(this HttpResourceResponse response, bool ensureSuccessStatusCode = true) where T : class
        {
            if (ensureSuccessStatusCode)
            {
                EnsureSuccessStatusCode(response);
            }

            return response.HttpResponse.Content.ReadAsAsync<T>(response.MediaTypeFormatters, response.CancellationToken);
        }
    }
}
