using Flurl.Http;

namespace Quaritro.Ping.SydaTia.Helpers.Flurl
{
    /// <summary>
    /// Provides methods to create new FlurlClient instances
    /// </summary>
    public interface IFlurlClientFactory
    {
        /// <summary>
        /// Provides the default FlurlClient instance
        /// </summary>
        /// <returns></returns>
        IFlurlClient GetInstance();
    }
}
