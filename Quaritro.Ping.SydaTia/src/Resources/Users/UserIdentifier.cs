/*
 * Closed set of ways to identify a single user. The users resource stores one of these in route
 * data, and the user resource turns it into a query parameter.
 */
using Quaritro.Ping.SydaTia.Resources.Users.BindingModels;

namespace Quaritro.Ping.SydaTia.Resources.Users;

internal abstract record UserIdentifier;

internal record ContactIdUserIdentifier(string ContactId) : UserIdentifier;

internal record PingIdUserIdentifier(string PingId) : UserIdentifier;

internal record PrsIdUserIdentifier(string Prsid) : UserIdentifier;

internal record EmailUserIdentifier(string Email) : UserIdentifier;
