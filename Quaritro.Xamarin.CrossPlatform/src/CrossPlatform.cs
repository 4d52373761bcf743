using Microsoft.Extensions.DependencyInjection;

namespace Quaritro.Xamarin.CrossPlatform
{
    /// <summary>
    /// Base of a platform implementation: Init builds the services through the Configure* hooks,
    /// publishes the provider in ServiceLocator.Current, then runs Configure with it.
    /// </summary>
    public abstract class CrossPlatform
    {
        public void Init()
        {
            var serviceCollection = new ServiceCollection();
            ConfigureService(serviceCollection);

            var serviceProvider = ConfigureServiceProvider(serviceCollection);
            ServiceLocator.Current = serviceProvider;

            Configure(new ApplicationBuilder(serviceProvider));
        }

        protected virtual void ConfigureService(IServiceCollection serviceCollection)
        {
        }

        protected virtual IServiceProvider ConfigureServiceProvider(IServiceCollection serviceCollection)
        {
            return serviceCollection.BuildServiceProvider();
        }

        protected virtual void Configure(IApplicationBuilder app)
        {
        }
    }
}
