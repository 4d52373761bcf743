using System.Buffers.Text;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using Microsoft.AspNetCore.WebUtilities;

namespace PostcardServer;

/// <summary>
/// A plain stand-in of the single sign-on OIDC provider (authority /sso): discovery, keys, authorize (for a
/// user of Data/sso-users.json, chosen by login_hint or on its page), token (authorization code with PKCE,
/// refresh token), user info and end session. Tokens are RS256-signed with a key made at start.
/// </summary>
public static class SsoProvider
{
    private static readonly RSA Key = RSA.Create(2048);
    private static readonly string KeyId = Convert.ToHexString(SHA256.HashData(Key.ExportParameters(false).Modulus))[..16];

    public static void MapSso(this WebApplication app)
    {
        var s = app.Services.GetRequiredService<ServerState>();
        string Issuer(HttpContext context) => $"{context.Request.Scheme}://{context.Request.Host}/sso";

        app.MapGet("/sso/.well-known/openid-configuration", (HttpContext context) => Results.Ok(new
        {
            issuer = Issuer(context),
            authorization_endpoint = $"{Issuer(context)}/connect/authorize",
            token_endpoint = $"{Issuer(context)}/connect/token",
            userinfo_endpoint = $"{Issuer(context)}/connect/userinfo",
            end_session_endpoint = $"{Issuer(context)}/connect/endsession",
            jwks_uri = $"{Issuer(context)}/jwks",
            response_types_supported = new[] { "code" },
            grant_types_supported = new[] { "authorization_code", "refresh_token" },
            subject_types_supported = new[] { "public" },
            id_token_signing_alg_values_supported = new[] { "RS256" },
            code_challenge_methods_supported = new[] { "S256", "plain" },
            token_endpoint_auth_methods_supported = new[] { "client_secret_post", "client_secret_basic" },
            scopes_supported = new[] { "openid", "profile", "email", "email_verified" }
        }));
        app.MapGet("/sso/jwks", () =>
        {
            var key = Key.ExportParameters(false);
            return Results.Ok(new { keys = new[] { new { kty = "RSA", use = "sig", alg = "RS256", kid = KeyId, n = Base64Url.EncodeToString(key.Modulus), e = Base64Url.EncodeToString(key.Exponent) } } });
        });

        app.MapGet("/sso/connect/authorize", (HttpContext context, string response_type, string client_id, string redirect_uri, string state,
            string nonce, string code_challenge, string code_challenge_method, string login_hint) =>
        {
            // Unlike an OpenID Connect provider, which accepts only registered clients and a
            // redirect_uri exactly matching one registered for the client, this one takes any
            // client id while Sso:ClientId is empty, takes any redirect_uri, and never reads the
            // scope parameter.
            if (response_type != "code" || !ClientAccepted(s, client_id, null, false) || string.IsNullOrEmpty(redirect_uri))
            {
                return Results.BadRequest("Unsupported response type, unknown client or no redirect_uri.");
            }
            // No credential is asked for: a login_hint equal to a user's sub or email signs that
            // user in at once, where a real provider authenticates the user first.
            var user = s.SsoUsers.FirstOrDefault(u => login_hint != null && (u.Sub == login_hint || string.Equals(u.Email, login_hint, StringComparison.OrdinalIgnoreCase)));
            if (user == null)
            {
                // The sign-in page: one link per user this provider holds.
                var links = s.SsoUsers.Select(u => $"<li><a href=\"{WebUtility.HtmlEncode(QueryHelpers.AddQueryString(context.Request.Path + context.Request.QueryString, "login_hint", u.Sub))}\">{WebUtility.HtmlEncode(u.Email)}</a></li>");
                return Results.Content($"<!DOCTYPE html><html><body><h1>Sign in</h1><ul>{string.Concat(links)}</ul></body></html>", "text/html");
            }
            if (code_challenge != null && code_challenge_method is not (null or "plain" or "S256"))
            {
                return Results.BadRequest("Unsupported code_challenge_method.");
            }
            var code = NewToken();
            var challenge = code_challenge == null ? null : code_challenge_method == "S256" ? code_challenge : Base64Url.EncodeToString(SHA256.HashData(Encoding.ASCII.GetBytes(code_challenge)));
            lock (s.Lock)
            {
                s.SsoCodes[code] = new SsoGrant(user, client_id, redirect_uri, nonce, challenge, DateTimeOffset.UtcNow.AddMinutes(5));
            }
            var query = new Dictionary<string, string> { ["code"] = code, ["iss"] = Issuer(context) };
            if (state != null)
            {
                query["state"] = state;
            }
            return Results.Redirect(QueryHelpers.AddQueryString(redirect_uri, query));
        });

        app.MapPost("/sso/connect/token", async (HttpContext context) =>
        {
            var form = await context.Request.ReadFormAsync();
            var (clientId, secret) = ((string)form["client_id"], (string)form["client_secret"]);
            var basic = context.Request.Headers.Authorization.ToString();
            if (basic.StartsWith("Basic "))
            {
                var pair = Encoding.UTF8.GetString(Convert.FromBase64String(basic[6..])).Split(':', 2);
                (clientId, secret) = (Uri.UnescapeDataString(pair[0]), Uri.UnescapeDataString(pair[1]));
            }
            if (!ClientAccepted(s, clientId, secret, true))
            {
                return Results.Json(new { error = "invalid_client" }, statusCode: 401);
            }
            lock (s.Lock)
            {
                SsoGrant grant;
                if (form["grant_type"] == "authorization_code")
                {
                    if (!s.SsoCodes.Remove(form["code"].ToString(), out grant) || grant.Expires < DateTimeOffset.UtcNow || grant.ClientId != clientId
                        || grant.RedirectUri != form["redirect_uri"] || grant.Challenge != null && grant.Challenge != Base64Url.EncodeToString(SHA256.HashData(Encoding.ASCII.GetBytes(form["code_verifier"].ToString()))))
                    {
                        return Results.BadRequest(new { error = "invalid_grant" });
                    }
                }
                else if (form["grant_type"] == "refresh_token")
                {
                    if (!s.RefreshTokens.Remove(form["refresh_token"].ToString(), out grant) || grant.ClientId != clientId)
                    {
                        return Results.BadRequest(new { error = "invalid_grant" });
                    }
                    grant = grant with { Nonce = null };
                }
                else
                {
                    return Results.BadRequest(new { error = "unsupported_grant_type" });
                }
                var (accessToken, refreshToken, now) = (NewToken(), NewToken(), DateTimeOffset.UtcNow);
                s.AccessTokens[accessToken] = grant with { Expires = now.AddHours(1) };
                s.RefreshTokens[refreshToken] = grant with { Expires = now.AddDays(30) };
                var claims = new Dictionary<string, object>
                {
                    ["iss"] = Issuer(context), ["sub"] = grant.User.Sub, ["aud"] = grant.ClientId,
                    ["iat"] = now.ToUnixTimeSeconds(), ["nbf"] = now.ToUnixTimeSeconds(), ["exp"] = now.AddHours(1).ToUnixTimeSeconds(),
                    ["at_hash"] = Base64Url.EncodeToString(SHA256.HashData(Encoding.ASCII.GetBytes(accessToken))[..16])
                };
                if (grant.Nonce != null)
                {
                    claims["nonce"] = grant.Nonce;
                }
                return Results.Ok(new { access_token = accessToken, token_type = "Bearer", expires_in = 3600, refresh_token = refreshToken, id_token = Jwt(claims) });
            }
        });

        app.MapMethods("/sso/connect/userinfo", ["GET", "POST"], (HttpContext context) =>
        {
            var bearer = context.Request.Headers.Authorization.ToString();
            lock (s.Lock)
            {
                if (!bearer.StartsWith("Bearer ") || !s.AccessTokens.TryGetValue(bearer[7..], out var grant) || grant.Expires < DateTimeOffset.UtcNow)
                {
                    return Results.Unauthorized();
                }
                var user = grant.User;
                // Every claim is returned whatever scopes were requested, where OpenID Connect
                // returns only the claims the granted scopes cover.
                return Results.Ok(new { sub = user.Sub, email = user.Email, email_verified = user.EmailVerified, given_name = user.GivenName, family_name = user.FamilyName, name = $"{user.GivenName} {user.FamilyName}" });
            }
        });

        // Nothing is signed out here: tokens issued earlier stay valid, id_token_hint is ignored
        // and post_logout_redirect_uri is followed unchecked, where OpenID Connect logout ends the
        // user's session and needs that URI to be registered for the client.
        app.MapGet("/sso/connect/endsession", (string post_logout_redirect_uri, string state) =>
            post_logout_redirect_uri == null
                ? Results.Content("<!DOCTYPE html><html><body><h1>Signed out</h1></body></html>", "text/html")
                : Results.Redirect(state == null ? post_logout_redirect_uri : QueryHelpers.AddQueryString(post_logout_redirect_uri, "state", state)));
    }

    /// <summary>A client is accepted when its id (and, at the token endpoint, its secret) match the Sso settings that hold one.</summary>
    private static bool ClientAccepted(ServerState s, string clientId, string secret, bool checkSecret) =>
        !string.IsNullOrEmpty(clientId) && (string.IsNullOrEmpty(s.Config["Sso:ClientId"]) || s.Config["Sso:ClientId"] == clientId)
        && (!checkSecret || string.IsNullOrEmpty(s.Config["Sso:ClientSecret"]) || s.Config["Sso:ClientSecret"] == secret);

    private static string NewToken() => Base64Url.EncodeToString(RandomNumberGenerator.GetBytes(32));

    private static string Jwt(Dictionary<string, object> claims)
    {
        var header = Base64Url.EncodeToString(JsonSerializer.SerializeToUtf8Bytes(new { alg = "RS256", typ = "JWT", kid = KeyId }));
        var payload = Base64Url.EncodeToString(JsonSerializer.SerializeToUtf8Bytes(claims));
        var signature = Key.SignData(Encoding.ASCII.GetBytes($"{header}.{payload}"), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        return $"{header}.{payload}.{Base64Url.EncodeToString(signature)}";
    }
}
