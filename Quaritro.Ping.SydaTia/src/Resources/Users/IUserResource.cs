using Quaritro.Ping.SydaTia.Resources.Users.ApiModels;

namespace Quaritro.Ping.SydaTia.Resources.Users;

/// <summary>
/// Provide operations to interact with <see cref="PingUser"/>
/// </summary>
public interface IUserResource
{
    /// <summary>
    /// Gets a user based on the current setup
    /// </summary>
    /// <param name="appCode">GCM application code</param>
    /// <param name="cancellationToken">Optional token to monitor cancellation.</param>
    /// <returns><placeholder>A <see cref="Task"/> representing the asynchronous operation.</placeholder></returns>
    Task<GetUserResponse> GetAsync(string appCode, CancellationToken cancellationToken = default);
}
