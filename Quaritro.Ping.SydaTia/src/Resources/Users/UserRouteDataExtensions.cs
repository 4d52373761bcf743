/*
 * Stores and reads the user identifier under one fixed route key. Because RouteData rejects
 * duplicate keys, setting the identifier twice along the same chain throws.
 */
namespace Quaritro.Ping.SydaTia.Resources.Users;

internal static class UserRouteDataExtensions
{
    private const string UserIdentifierKey = "userIdentifier";

    public static RouteData SetUserIdentifier(this RouteData routeData, UserIdentifier? userIdentifier)
        => routeData.Add(UserIdentifierKey, userIdentifier);

    public static UserIdentifier GetUserIdentifier(this RouteData routeData)
        => routeData.Get<UserIdentifier>(UserIdentifierKey);
}
