using Quaritro.Ping.SydaTia.Resources.Users;

namespace Quaritro.Ping.SydaTia;

/// <summary>
/// Provides instance of all available resource endpoints
/// </summary>
public interface IPingClient
{
    /// <summary>
    /// Provides instance to the Users resource endpoint
    /// </summary>
    IUsersResource Users { get; }
}
