// The namespaces of the screens that later parts of the app bring, named by IApplicationNavigationService's usings; each goes once its screen is in the build.
namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.QRCode { }
namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.VideoWebView { }
