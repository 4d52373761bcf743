/*
 * Checks the start-up order of a CrossPlatform subclass. The Platform test double records each
 * hook it overrides as it runs. It registers an ILocalize with a fixed culture, keeps the provider
 * it built, and reads ServiceLocator.Current inside Configure. The single test calls Init, then
 * asserts the hook order, that both providers are the same instance, and that the fixed culture
 * reached SetLocale.
 */
using System.Globalization;
using Microsoft.Extensions.DependencyInjection;
using Quaritro.Xamarin.CrossPlatform;
using Quaritro.Xamarin.Localize.Abstractions;
using Quaritro.Xamarin.Localize.Extensions.CrossPlatform.Helpers;
using Xunit;

namespace Postcard.Tests;

[Collection("core")]
public class CrossPlatformTests
{
    /// <summary>
    /// Always reports fr-BE as its culture and stores what SetLocale receives. Applied stays null
    /// if UseLocalize never calls it.
    /// </summary>
    private class PlatformLocalize : ILocalize
    {
        public CultureInfo Applied;
        public CultureInfo GetCurrentCultureInfo() => CultureInfo.GetCultureInfo("fr-BE");
        public void SetLocale(CultureInfo cultureInfo) => Applied = cultureInfo;
    }

    private class Platform : CrossPlatform
    {
        public readonly List<string> Steps = new();
        public readonly PlatformLocalize Localize = new();
        public IServiceProvider Built, SeenInConfigure;

        protected override void ConfigureService(IServiceCollection serviceCollection)
        {
            Steps.Add("services");
            serviceCollection.AddSingleton<ILocalize>(Localize);
            serviceCollection.AddLocalize();
        }

        protected override IServiceProvider ConfigureServiceProvider(IServiceCollection serviceCollection)
        {
            Steps.Add("provider");
            // The provider built by the base class is kept so it can be compared by reference with
            // what Configure sees.
            return Built = base.ConfigureServiceProvider(serviceCollection);
        }

        protected override void Configure(IApplicationBuilder app)
        {
            Steps.Add("configure");
            // Read here and not after Init: if the provider were published only after Configure,
            // this would not be the same instance as Built.
            SeenInConfigure = ServiceLocator.Current;
            app.UseLocalize();
        }
    }

    [Fact]
    public void InitBuildsServicesAndPublishesTheProviderBeforeConfigureRuns()
    {
        var platform = new Platform();

        platform.Init();

        Assert.Equal(new[] { "services", "provider", "configure" }, platform.Steps);
        Assert.Same(platform.Built, platform.SeenInConfigure);
        // AddLocalize keeps the platform's own ILocalize, and UseLocalize applies its culture.
        Assert.Equal("fr-BE", platform.Localize.Applied?.Name);
    }
}
