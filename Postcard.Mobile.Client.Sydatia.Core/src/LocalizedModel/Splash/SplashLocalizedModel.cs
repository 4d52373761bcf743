/*
 * Exposes the splash screen's skip label, read from L on each access.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Splash
{
    public class SplashLocalizedModel
    {
        public string Skip => L.splash_skip;
    }
}
