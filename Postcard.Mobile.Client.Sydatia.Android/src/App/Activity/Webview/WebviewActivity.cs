/*
 * Hosts the web view fragment and acts as its IWebviewFragmentDelegate. The fragment is put in
 * once, on first creation. A card payment's outcome opens the end-of-upload screen with the
 * details the fragment passes and this activity's own card ids. Bank and app links are sent to
 * another app instead of loading in the page.
 */
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Activity;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Fragment;
using Postcard.Mobile.Client.Sydatia.Android.App.Navigation;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Webview;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Webview;
using Postcard.Mobile.Client.Sydatia.Core.Models;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Upload;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Webview;
using Uri = Android.Net.Uri;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Webview
{
    // The server's page for the order or the credits: a card's payment ends on the end-of-upload screen, a top-up back on the credits.
    [Activity(Theme = "@style/MobilePostcard.Theme.Light.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class WebviewActivity : ToolbarActivityWithLocalizedModel<WebviewViewModel, WebviewLocalizedModel>, IWebviewFragmentDelegate
    {
        /// <summary>
        /// Looked up from the service locator on each access.
        /// </summary>
        IApplicationNavigationService ApplicationNavigationService => ServiceLocator.Current.GetService<IApplicationNavigationService>();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_webview);
            SupportActionBar.Title = LocalizeModel.Title;
            // After a recreation, the fragment manager restores the fragment already in the
            // container, so one is put in only when there is no saved state.
            if (savedInstanceState == null)
            {
                SupportFragmentManager.BeginTransaction()
                    .Replace(Resource.Id.webview_container, MvcFragmentBase<WebviewViewModel>.NewInstance<WebviewFragment>(ViewModel))
                    .Commit();
            }
        }

        public void RedirectToEndCardSended(PaymentState paymentState, double credits, string orderId, string password, string phoneId, string newPhoneId)
        {
            // The card ids come from this activity's view model. The credits are an int on the
            // fragment's side and arrive here widened to double.
            ApplicationNavigationService.OpenEndUpload(this, new EndUploadViewModel
            {
                CardIds = ViewModel.CardIds,
                PaymentState = paymentState,
                Credits = credits,
                OrderId = orderId,
                Password = password,
                PhoneId = phoneId,
                NewPhoneId = newPhoneId
            });
            Finish();
        }

        /// <summary>
        /// A credits payment needs no further screen, so closing returns to the one beneath.
        /// </summary>
        public void RedirectToEndCreditsPayement() => Finish();

        public UrlHandlerResult HandleBancontact(System.Uri uri) => OpenOutside(uri);

        public UrlHandlerResult HandleAppLink(System.Uri url) => OpenOutside(url);

        // The address is another app's (the bank's, or this app's own link): the page does not go there.
        UrlHandlerResult OpenOutside(System.Uri uri)
        {
            StartActivity(new Intent(Intent.ActionView, Uri.Parse(uri.ToString())));
            // Cancel keeps the web view from loading the address itself, since another app now has
            // it.
            return UrlHandlerResult.Cancel();
        }
    }
}
