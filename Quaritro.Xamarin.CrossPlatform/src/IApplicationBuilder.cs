/*
 * Exposes the service provider that Configure hooks resolve services from.
 */
namespace Quaritro.Xamarin.CrossPlatform
{
    public interface IApplicationBuilder
    {
        IServiceProvider ApplicationServices { get; }
    }
}
