// Stand-in for Microsoft.Maui.Essentials on this machine: opens the sign-in address in the phone's browser (a VIEW intent from the current activity) and waits for the app's callback activity to hand back the address the sign-in ends at; the app coming back to the front without it (the person left the browser) cancels.
using System.Web;
using Android.App;
using Android.Content;
using Microsoft.Maui.ApplicationModel;

namespace Microsoft.Maui.Authentication;

public static class WebAuthenticator
{
    private static Request pending;

    public static IWebAuthenticator Default { get; } = new BrowserWebAuthenticator();

    /// <summary>Who signs in (the provider's login_hint, added to the sign-in address), as a person would on its page; POSTCARD_LOGIN_HINT by default.</summary>
    public static string LoginHint { get; set; } = Environment.GetEnvironmentVariable("POSTCARD_LOGIN_HINT");

    // Called by the callback activity with the intent of the redirect to the app: the waiting sign-in ends with the address's query and fragment.
    public static bool OnResume(Intent intent)
    {
        var request = pending;
        if (request == null || intent?.Data == null || !Uri.TryCreate(intent.Data.ToString(), UriKind.Absolute, out var address)
            || !address.GetLeftPart(UriPartial.Path).Equals(request.Callback, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        var properties = new Dictionary<string, string>();
        foreach (var part in new[] { address.Query, address.Fragment })
        {
            var values = HttpUtility.ParseQueryString(part.TrimStart('?', '#'));
            foreach (var key in values.AllKeys.Where(k => k != null))
            {
                properties[key] = values[key];
            }
        }

        request.End(() => request.Result.TrySetResult(new WebAuthenticatorResult(properties)));
        return true;
    }

    public static Task<WebAuthenticatorResult> AuthenticateAsync(WebAuthenticatorOptions webAuthenticatorOptions) =>
        Default.AuthenticateAsync(webAuthenticatorOptions);

    private sealed class BrowserWebAuthenticator : IWebAuthenticator
    {
        public Task<WebAuthenticatorResult> AuthenticateAsync(WebAuthenticatorOptions webAuthenticatorOptions)
        {
            var address = webAuthenticatorOptions.Url;
            if (!string.IsNullOrEmpty(LoginHint))
            {
                address = new Uri(address.AbsoluteUri + (address.Query.Length > 0 ? "&" : "?") + "login_hint=" + Uri.EscapeDataString(LoginHint));
            }

            var request = new Request(webAuthenticatorOptions.CallbackUrl.GetLeftPart(UriPartial.Path));
            MainThread.BeginInvokeOnMainThread(() =>
            {
                var previous = pending;
                previous?.End(() => previous.Result.TrySetCanceled());
                var activity = Platform.CurrentActivity;
                if (activity == null)
                {
                    request.Result.TrySetException(new InvalidOperationException("No activity to open the sign-in from."));
                    return;
                }

                pending = request;
                ActivityThread.Application.RegisterActivityLifecycleCallbacks(request);
                activity.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(address.AbsoluteUri)));
            });
            return request.Result.Task;
        }
    }

    // A sign-in waiting for its callback; an activity resuming before it comes means the person left the browser.
    private sealed class Request(string callback) : Application.IActivityLifecycleCallbacks
    {
        public string Callback { get; } = callback;

        public TaskCompletionSource<WebAuthenticatorResult> Result { get; } = new(TaskCreationOptions.RunContinuationsAsynchronously);

        public void OnActivityResumed(Activity activity) => End(() => Result.TrySetCanceled());

        public void End(Action outcome)
        {
            ActivityThread.Application?.UnregisterActivityLifecycleCallbacks(this);
            if (pending == this)
            {
                pending = null;
            }

            outcome();
        }
    }
}
