/*
 * Carries one OpenID Connect session: the access, refresh and identity tokens, the client id and
 * secret, the token endpoint, and the access-token expiry. Every string member starts out empty
 * rather than null.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Authentication.Models;


public class AuthenticationSession
{
    #region Properties

    /// <summary>
    /// Until it is assigned, this holds default(DateTimeOffset), the minimum date.
    /// </summary>
    public DateTimeOffset AccessTokenExpiration { get; set; }
    public string TokenEndpoint { get; set; } = string.Empty;
    public string ClientId { get; set; } = string.Empty;
    public string ClientSecret { get; set; } = string.Empty;
    public string RefreshToken { get; set; } = string.Empty;
    public string AccessToken { get; set; } = string.Empty;
    public string IdentityToken { get; set; } = string.Empty;

    #endregion
}
