/*
 * Shared base for resource objects, which keep the route data, HTTP client and mapper they were
 * built with. They pass all three on when they create narrower resources. The values are read-only
 * after construction, so a resource never changes its route; a different route means a new
 * resource.
 */
using System;
using AutoMapper;
using Flurl.Http;

namespace Quaritro.Ping.SydaTia.Resources;

/// <summary>
/// Represents the base class for resources in the Ping SydaTia library.
/// </summary>
public abstract class ResourceBase
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ResourceBase"/> class.
    /// </summary>
    /// <param name="routeData">The route data.</param>
    /// <param name="client">The Flurl client.</param>
    /// <param name="mapper">The AutoMapper instance.</param>
    protected ResourceBase(RouteData routeData, IFlurlClient client, IMapper mapper)
    {
        // Null is rejected up front so derived resources can use these properties without checks.
        ArgumentNullException.ThrowIfNull(routeData);
        ArgumentNullException.ThrowIfNull(client);
        ArgumentNullException.ThrowIfNull(mapper);

        RouteData = routeData;
        Client = client;
        Mapper = mapper;
    }

    /// <summary>
    /// Gets the AutoMapper instance used for mapping objects.
    /// </summary>
    public IMapper Mapper { get; }

    /// <summary>
    /// Gets the Flurl client used for making HTTP requests.
    /// </summary>
    public IFlurlClient Client { get; }

    /// <summary>
    /// Gets the route data used for constructing the request URL.
    /// </summary>
    public RouteData RouteData { get; }
}
