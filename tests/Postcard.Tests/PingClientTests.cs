/*
 * Tests the Ping client, built from a service collection, against the shared server fixture's
 * /ping endpoint: an upserted user reads back with its details and consents in order, an unknown
 * id gives 404 and another private key fails. The second test wraps calls in Flurl's HttpTest,
 * which fakes and records requests, to show that invalid upserts throw validation errors before
 * any request goes out.
 */
using FluentValidation;
using Flurl.Http;
using Flurl.Http.Testing;
using Microsoft.Extensions.DependencyInjection;
using Quaritro.Ping.SydaTia;
using Quaritro.Ping.SydaTia.Resources.Users.ApiModels;
using Quaritro.Ping.SydaTia.Resources.Users.Enum;
using Xunit;

namespace Postcard.Tests;

/// <summary>
/// The collection shares one ServerFixture, passed in through the primary constructor.
/// </summary>
[Collection("server")]
public class PingClientTests(ServerFixture server)
{
    /// <summary>
    /// Each call builds a fresh provider with the given private key, so a client with another key
    /// can be compared with the default one.
    /// </summary>
    private IPingClient Client(string key = "key") => new ServiceCollection()
        .AddPingClient(o => { o.BaseUrl = server.Url + "/ping"; o.PrivateKey = key; })
        .BuildServiceProvider().GetRequiredService<IPingClient>();

    [Fact]
    public async Task AUserIsUpsertedAndReadWithItsConsents()
    {
        var users = Client().Users;
        // A new address per run keeps this user apart from users earlier runs left on the server.
        var email = $"{Guid.NewGuid():N}@example.org";

        await users.UpsertAsync(new UpsertUserRequest
        {
            PingId = "p-" + email, Email = email, FirstName = "Ann", Gender = UserGender.Female, PreferredLanguage = Language.French, BirthdayDate = new DateTime(1990, 2, 3),
            GlobalConsents = { new() { ConsentLevel = ConsentLevel.Level1, OptedIn = true, ApplicationName = "Mobile Postcard" }, new() { ConsentLevel = ConsentLevel.Level2 } }
        });
        var read = await users.WithEmail(email).GetAsync("Mobile Postcard");

        Assert.Equal(("p-" + email, "Ann", UserGender.Female, Language.French), (read.User.PingId, read.User.FirstName, read.User.Gender, read.User.PreferredLanguage));
        Assert.Equal(new[] { (ConsentLevel.Level1, true), (ConsentLevel.Level2, false) }, read.GlobalConsents.Select(c => (c.ConsentLevel, c.OptedIn)));
        var missing = await Assert.ThrowsAsync<FlurlHttpException>(() => users.WithPingId("nobody").GetAsync("Mobile Postcard"));
        Assert.Equal(404, missing.StatusCode);
        // Only the exception type is checked for the other key, not its status code.
        await Assert.ThrowsAsync<FlurlHttpException>(() => Client("other").Users.WithEmail(email).GetAsync("Mobile Postcard"));
    }

    [Fact]
    public async Task InvalidUpsertsAreRejectedBeforeSending()
    {
        using var http = new HttpTest();
        var users = Client().Users;

        var noIdentity = await Assert.ThrowsAsync<ValidationException>(() => users.UpsertAsync(new UpsertUserRequest()));
        // An empty request fails three validation rules at once.
        Assert.Equal(3, noIdentity.Errors.Count());
        // A request with a PingId is still refused for this Level0 consent.
        await Assert.ThrowsAsync<ValidationException>(() => users.UpsertAsync(new UpsertUserRequest
        {
            PingId = "p1",
            GlobalConsents = { new UpsertUserGlobalConsent { ConsentLevel = ConsentLevel.Level0, ApplicationName = "Mobile Postcard" } }
        }));
        // Nothing reached HTTP, so validation ran before sending.
        http.ShouldNotHaveMadeACall();
    }
}
