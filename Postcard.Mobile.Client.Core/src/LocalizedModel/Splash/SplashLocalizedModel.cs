/*
 * Exposes only the splash screen's skip text, read from L on each access.
 */
namespace Postcard.Mobile.Client.Core.LocalizedModel.Splash
{
    public class SplashLocalizedModel
    {
        public string Skip => L.splash_skip;
    }
}
