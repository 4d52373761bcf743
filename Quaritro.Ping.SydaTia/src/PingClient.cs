/*
 * Builds the library's entry point. One HTTP client is taken from the factory once, at
 * construction, and the users resource shares it with the shared mapper, starting from empty route
 * data.
 */
using System;
using Quaritro.Ping.SydaTia.Helpers;
using Quaritro.Ping.SydaTia.Helpers.Flurl;
using Quaritro.Ping.SydaTia.Resources.Users;

namespace Quaritro.Ping.SydaTia;

/// <summary>
/// Represents the Ping client.
/// </summary>
public class PingClient : IPingClient
{
    /// <summary>
    /// Initializes a new instance of the <see cref="PingClient"/> class.
    /// </summary>
    /// <param name="clientFactory">The Flurl client factory.</param>
    public PingClient(IFlurlClientFactory clientFactory)
    {
        ArgumentNullException.ThrowIfNull(clientFactory);

        var client = clientFactory.GetInstance();
        var mapper = PingClientMapper.Instance;

        Users = new UsersResource(RouteData.Empty, client, mapper);
    }

    /// <inheritdoc />
    public IUsersResource Users { get; }
}
