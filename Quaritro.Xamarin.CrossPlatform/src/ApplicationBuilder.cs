/*
 * Hands the built service provider to the Configure step of CrossPlatform.Init, through which
 * extensions such as UseLocalize resolve their services.
 */
namespace Quaritro.Xamarin.CrossPlatform
{
    internal class ApplicationBuilder : IApplicationBuilder
    {
        public ApplicationBuilder(IServiceProvider applicationServices)
        {
            ApplicationServices = applicationServices;
        }

        public IServiceProvider ApplicationServices { get; }
    }
}
