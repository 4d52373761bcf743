/*
 * Entry point for user operations: it creates or updates users directly and hands out a per-user
 * resource for lookups. Each With method adds the chosen identifier to this resource's route data
 * and returns a new user resource that shares the same client and mapper. This instance stays
 * unchanged, so it can be reused for many users.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using Quaritro.Ping.SydaTia.Resources.Users.ApiModels;
using Quaritro.Ping.SydaTia.Resources.Users.BindingModels;
using Quaritro.Ping.SydaTia.Resources.Users.Validator;
using FluentValidation;
using Flurl.Http;

namespace Quaritro.Ping.SydaTia.Resources.Users;

/// <summary>
/// Represents a resource for managing users in the Ping SydaTia system.
/// </summary>
public class UsersResource : ResourceBase, IUsersResource
{
    /// <summary>
    /// Initializes a new instance of the <see cref="UsersResource"/> class.
    /// </summary>
    /// <param name="routeData">The route data.</param>
    /// <param name="client">The Flurl client.</param>
    /// <param name="mapper">The AutoMapper instance.</param>
    public UsersResource(RouteData routeData, IFlurlClient client, IMapper mapper)
        : base(routeData, client, mapper)
    {
    }

    /// <inheritdoc />
    public async Task UpsertAsync(UpsertUserRequest request, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(request);

        // Validation runs before mapping and sending, so a rejected request throws
        // ValidationException and never reaches the service.
        new UpsertUserValidator().ValidateAndThrow(request);

        var requestBindingModel = Mapper.Map<UpsertUserRequestBindingModel>(request);

        // The path segment is appended to the client's base address. The response body is read in
        // full but not used.
        await Client.Request()
            .AppendPathSegments("userInfo")
            .PostJsonAsync(requestBindingModel, cancellationToken, HttpCompletionOption.ResponseContentRead)
            .ConfigureAwait(false);
    }

    /// <inheritdoc />
    public IUserResource WithContactId(string contactId)
    {
        ArgumentNullException.ThrowIfNull(contactId);

        // The identifier key must not already be in this resource's route data, or the add throws.
        // With the empty route data given by the client it never is, so each call starts from a
        // fresh copy.
        var newRouteData = RouteData.SetUserIdentifier(new ContactIdUserIdentifier(contactId));

        return new UserResource(newRouteData, Client, Mapper);
    }

    /// <inheritdoc />
    public IUserResource WithPingId(string pingId)
    {
        ArgumentNullException.ThrowIfNull(pingId);

        var newRouteData = RouteData.SetUserIdentifier(new PingIdUserIdentifier(pingId));

        return new UserResource(newRouteData, Client, Mapper);
    }

    /// <inheritdoc />
    public IUserResource WithPrsId(string prsId)
    {
        ArgumentNullException.ThrowIfNull(prsId);

        var newRouteData = RouteData.SetUserIdentifier(new PrsIdUserIdentifier(prsId));

        return new UserResource(newRouteData, Client, Mapper);
    }

    /// <inheritdoc />
    public IUserResource WithEmail(string email)
    {
        ArgumentNullException.ThrowIfNull(email);

        var newRouteData = RouteData.SetUserIdentifier(new EmailUserIdentifier(email));

        return new UserResource(newRouteData, Client, Mapper);
    }
}
