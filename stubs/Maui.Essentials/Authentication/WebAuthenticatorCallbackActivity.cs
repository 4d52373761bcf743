// Stand-in for Microsoft.Maui.Essentials on this machine: the activity the browser's redirect to the app's callback address opens; it hands the address to the waiting authenticator and closes.
using Android.OS;

namespace Microsoft.Maui.Authentication;

public class WebAuthenticatorCallbackActivity : Android.App.Activity
{
    protected override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        WebAuthenticator.OnResume(Intent);
        Finish();
    }
}
