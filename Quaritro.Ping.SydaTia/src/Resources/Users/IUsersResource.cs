using Quaritro.Ping.SydaTia.Resources.Users.ApiModels;

namespace Quaritro.Ping.SydaTia.Resources.Users;

/// <summary>
/// Provide operations to find or upsert <see cref="PingUser"/>
/// </summary>
public interface IUsersResource
{
    /// <summary>
    /// Find user based on the configured contact id
    /// </summary>
    /// <param name="contactId">Identifier of the person (Contact ID)</param>
    /// <returns></returns>
    IUserResource WithContactId(string contactId);

    /// <summary>
    /// Find user based on the configured ping id
    /// </summary>
    /// <param name="pingId">Identifier within Ping (Ping ID)</param>
    /// <returns></returns>
    IUserResource WithPingId(string pingId);

    /// <summary>
    /// Find user based on the configured prs id
    /// </summary>
    /// <param name="prsId">Identifier of the person (Person ID)</param>
    /// <returns></returns>
    IUserResource WithPrsId(string prsId);

    /// <summary>
    /// Find user based on the configured email
    /// </summary>
    /// <param name="email">Email of the user</param>
    /// <returns></returns>
    IUserResource WithEmail(string email);

    /// <summary>
    /// Updates or creates a user based on the supplied arguments
    /// </summary>
    /// <param name="request">Instance of <see cref="UpsertUserRequest"/></param>
    /// <param name="cancellationToken">Optional token to monitor cancellation.</param>
    /// <returns><placeholder>A <see cref="Task"/> representing the asynchronous operation.</placeholder></returns>
    Task UpsertAsync(UpsertUserRequest request, CancellationToken cancellationToken = default);
}
