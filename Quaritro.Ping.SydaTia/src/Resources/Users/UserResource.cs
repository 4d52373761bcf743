/*
 * Fetches one user, identified by whichever identifier the route data carries. A With method on
 * the users resource chooses the identifier earlier. GetAsync reads it back, builds a query on the
 * relative path user and sends a GET through the shared client. It then maps the returned binding
 * model to the public response type.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using Quaritro.Ping.SydaTia.Resources.Users.ApiModels;
using Quaritro.Ping.SydaTia.Resources.Users.BindingModels;
using Flurl;
using Flurl.Http;

namespace Quaritro.Ping.SydaTia.Resources.Users;

/// <summary>
/// Represents the resource for a Sydatia user.
/// </summary>
public class UserResource : ResourceBase, IUserResource
{
    /// <summary>
    /// Initializes a new instance of the <see cref="UserResource"/> class.
    /// </summary>
    /// <param name="routeData">The route data.</param>
    /// <param name="client">The Flurl client.</param>
    /// <param name="mapper">The AutoMapper instance.</param>
    public UserResource(RouteData routeData, IFlurlClient client, IMapper mapper)
        : base(routeData, client, mapper)
    {
    }

    /// <inheritdoc />
    public async Task<GetUserResponse?> GetAsync(string appCode, CancellationToken cancellationToken)
    {
        if (string.IsNullOrEmpty(appCode))
        {
            throw new ArgumentException(nameof(appCode));
        }

        // If the route data has no identifier, or a null one, this throws
        // InvalidOperationException before any request is sent.
        var (identificationName, identificationValue) = GetIdentificationQueryParam();

        var url = new Url("user")
            .SetQueryParam("appCode", $"'{appCode}'")
            .SetQueryParam(identificationName, identificationValue);

        var response = await Client.Request(url)
            .GetJsonAsync<GetUserResponseBindingModel>(cancellationToken, HttpCompletionOption.ResponseContentRead)
            .ConfigureAwait(false);

        return Mapper.Map<GetUserResponse>(response);
    }

    private (string QueryParamKey, string QueryParamValue) GetIdentificationQueryParam()
    {
        return RouteData.GetUserIdentifier() switch
        {
            ContactIdUserIdentifier userIdentifier => ("contactId", userIdentifier.ContactId),
            EmailUserIdentifier userIdentifier => ("email", $"'{userIdentifier.Email}'"),
            PrsIdUserIdentifier userIdentifier => ("prsId", userIdentifier.Prsid),
            PingIdUserIdentifier userIdentifier => ("pingId", userIdentifier.PingId),
            _ => throw new NotImplementedException(),
        };
    }
}
