/*
 * Maps two Ping endpoints behind an API-key filter and keeps users in the shared server state,
 * under its lock; both endpoints find a user by ping id, then contact id, then case-insensitive
 * email.
 */
using System.Text.Json.Nodes;

namespace PostcardServer;

public record PingConsentUpsert(int ConsentLevel, bool UserSelection, string ApplicationName);
public record PingUpsert(string ContactId, string PingId, string Email, string FirstName, string LastName, string Gender, string PreferredLanguage,
    string Dob, JsonNode Address, string Application, List<PingConsentUpsert> GlobalConsents);

/// <summary>The Ping user and consent API: upsert a user with its global consents, and read it back.</summary>
public static class PingApi
{
    private static readonly string[] Genders = ["M", "F"];
    private static readonly string[] Languages = ["EN", "FR", "NL", "DE"];

    public static void MapPing(this WebApplication app)
    {
        var s = app.Services.GetRequiredService<ServerState>();
        var ping = app.MapGroup("/ping/gcm/v2").AddEndpointFilter(async (context, next) =>
            s.KeyAccepted("Ping:ApiKey", context.HttpContext.Request.Headers["x-api-key"]) ? await next(context) : Results.Unauthorized());

        ping.MapPost("/userInfo", (PingUpsert request) =>
        {
            var consents = request.GlobalConsents ?? [];
            string error = request.ContactId == null && request.PingId == null && request.Email == null ? "A contactId, pingId or email is required."
                : request.Gender != null && !Genders.Contains(request.Gender) ? "Unknown gender."
                : request.PreferredLanguage != null && !Languages.Contains(request.PreferredLanguage) ? "Unknown preferred language."
                : consents.Any(c => c.ConsentLevel is < 0 or > 4 || c.ApplicationName != null && c.ConsentLevel != 1) ? "Only a level 1 consent names an application."
                : null;
            if (error != null)
            {
                return Results.BadRequest(new { message = error });
            }
            lock (s.Lock)
            {
                var user = Find(s, request.PingId, request.ContactId, request.Email);
                if (user == null)
                {
                    user = new PingUser { PingId = request.PingId ?? $"ping-{s.NextId()}", ContactId = request.ContactId ?? $"{100000 + s.NextId()}" };
                    s.PingUsers.Add(user);
                }
                // Only fields the request gives overwrite the stored ones; a null field keeps its
                // stored value.
                user.Email = request.Email ?? user.Email;
                user.FirstName = request.FirstName ?? user.FirstName;
                user.LastName = request.LastName ?? user.LastName;
                user.Gender = request.Gender ?? user.Gender;
                user.PreferredLanguage = request.PreferredLanguage ?? user.PreferredLanguage;
                user.Dob = request.Dob ?? user.Dob;
                user.Address = request.Address ?? user.Address;
                user.Application = request.Application ?? user.Application;
                foreach (var consent in consents)
                {
                    // A consent is keyed by its level and application name, so repeating one
                    // updates its selection and time.
                    var stored = user.GlobalConsents.FirstOrDefault(c => c.ConsentLevel == consent.ConsentLevel && c.AppName == consent.ApplicationName);
                    if (stored == null)
                    {
                        user.GlobalConsents.Add(stored = new PingConsent { ConsentLevel = consent.ConsentLevel, AppName = consent.ApplicationName });
                    }
                    stored.UserSelection = consent.UserSelection;
                    stored.LastUpdatedOn = DateTime.UtcNow;
                }
                return Results.Ok(new { pingId = user.PingId, contactId = user.ContactId });
            }
        });

        ping.MapGet("/user", (string appCode, string contactId, string pingId, string prsId, string email) =>
        {
            appCode = appCode?.Trim('\'');
            if (string.IsNullOrEmpty(appCode) || contactId == null && pingId == null && prsId == null && email == null)
            {
                return Results.BadRequest(new { message = "An appCode and one user identifier are required." });
            }
            lock (s.Lock)
            {
                // Users are not kept by person (prs) id here, so such a look-up finds none.
                var user = prsId != null ? null : Find(s, pingId, contactId, email?.Trim('\''));
                if (user == null)
                {
                    return Results.NotFound(new { message = "User not found." });
                }
                // Consents with no application name are returned for every appCode, and named ones
                // only for their own.
                return Results.Ok(new
                {
                    user = new { contactId = user.ContactId, pingId = user.PingId, email = user.Email, firstName = user.FirstName, lastName = user.LastName, preferredLanguage = user.PreferredLanguage, gender = user.Gender },
                    globalConsents = user.GlobalConsents.Where(c => c.AppName == null || c.AppName == appCode)
                        .Select(c => new { consentLevel = c.ConsentLevel, userSelection = c.UserSelection, appName = c.AppName, lastUpdatedOn = c.LastUpdatedOn })
                });
            }
        });
    }

    private static PingUser Find(ServerState s, string pingId, string contactId, string email) =>
        s.PingUsers.FirstOrDefault(u => pingId != null && u.PingId == pingId)
        ?? s.PingUsers.FirstOrDefault(u => contactId != null && u.ContactId == contactId)
        ?? s.PingUsers.FirstOrDefault(u => email != null && string.Equals(u.Email, email, StringComparison.OrdinalIgnoreCase));
}
