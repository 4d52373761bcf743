/*
 * Platform setup for the UI test build; it matches its base except that navigation goes through
 * TestUIApplicationNavigationService.
 */
using Android.Content;
using Postcard.Mobile.Client.Sydatia.Android.App.Navigation;

namespace Postcard.Mobile.Client.Sydatia.Android.App.TestUI
{
    public class UiPlatformImplementation : AndroidPlatformImplementation
    {
        public UiPlatformImplementation(Context appContext) : base(appContext)
        {
        }

        protected override IApplicationNavigationService GetAndroidNavigationService()
        {
            // A new navigation service instance is created on each call.
            return new TestUIApplicationNavigationService();
        }
    }
}
