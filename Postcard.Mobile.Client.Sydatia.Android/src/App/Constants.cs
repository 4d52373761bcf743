/*
 * Holds the app's Android package name as a compile-time constant.
 */
namespace Postcard.Mobile.Client.Sydatia.Android.App;

public static class Constants
{
    public const string PackageName = "be.sydatia.mobilepostcard";
}
