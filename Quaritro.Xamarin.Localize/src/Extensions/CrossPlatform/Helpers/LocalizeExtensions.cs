using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Quaritro.Xamarin.CrossPlatform;
using Quaritro.Xamarin.Localize.Abstractions;

namespace Quaritro.Xamarin.Localize.Extensions.CrossPlatform.Helpers
{
    public static class LocalizeExtensions
    {
        /// <summary>
        /// Registers the default ILocalize unless the platform registered its own before.
        /// </summary>
        public static IServiceCollection AddLocalize(this IServiceCollection services)
        {
            services.TryAddSingleton<ILocalize, DefaultLocalize>();
            return services;
        }

        /// <summary>
        /// Applies the culture that the registered ILocalize reports.
        /// </summary>
        public static IApplicationBuilder UseLocalize(this IApplicationBuilder app)
        {
            var localize = app.ApplicationServices.GetRequiredService<ILocalize>();
            localize.SetLocale(localize.GetCurrentCultureInfo());
            return app;
        }
    }
}
