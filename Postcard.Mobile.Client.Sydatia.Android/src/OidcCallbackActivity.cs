/*
 * Handles the browser redirect that ends sign-in: links using the app's custom scheme open this
 * activity, and the MAUI base class returns the result to the waiting authenticator.
 */
using Android.App;
using Android.Content.PM;

namespace Postcard.Mobile.Client.Sydatia.Android;

[Activity(NoHistory = true, LaunchMode = LaunchMode.SingleTop, Exported = true)]
[IntentFilter(new[] { "android.intent.action.VIEW" },
    Categories = new[] { "android.intent.category.DEFAULT", "android.intent.category.BROWSABLE" },
    DataScheme = "be.sydatia.mobilepostcard", DataHosts = new[] { "oauth" })]
public class OidcCallbackActivity : Microsoft.Maui.Authentication.WebAuthenticatorCallbackActivity
{
}
