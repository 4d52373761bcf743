using FluentValidation;
using Flurl.Http.Testing;
using Microsoft.Extensions.DependencyInjection;
using Quaritro.Ping.SydaTia;
using Quaritro.Ping.SydaTia.Resources.Users.ApiModels;
using Quaritro.Ping.SydaTia.Resources.Users.Enum;
using Xunit;

namespace Postcard.Tests;

public class PingClientTests
{
    private static IPingClient Client() => new ServiceCollection()
        .AddPingClient(o => { o.BaseUrl = "http://127.0.0.1:9"; o.PrivateKey = "key"; })
        .BuildServiceProvider().GetRequiredService<IPingClient>();

    [Fact]
    public async Task AValidUpsertIsPosted()
    {
        using var http = new HttpTest();

        await Client().Users.UpsertAsync(new UpsertUserRequest
        {
            Email = "ann@example.org", PreferredLanguage = Language.French, BirthdayDate = new DateTime(1990, 2, 3),
            GlobalConsents = { new UpsertUserGlobalConsent { ConsentLevel = ConsentLevel.Level1, OptedIn = true, ApplicationName = "Mobile Postcard" } }
        });

        http.ShouldHaveCalled("http://127.0.0.1:9/gcm/v2/userInfo").WithVerb(HttpMethod.Post).WithHeader("x-api-key", "key")
            .WithRequestBody("{\"email\":\"ann@example.org\",\"preferredLanguage\":\"FR\",\"dob\":\"1990-02-03T00:00:00Z\","
                + "\"globalConsents\":[{\"consentLevel\":1,\"userSelection\":true,\"applicationName\":\"Mobile Postcard\"}]}");
    }

    [Fact]
    public async Task AUserIsRead()
    {
        using var http = new HttpTest();
        http.RespondWith("""
            {"user":{"pingId":"p1","firstName":"Ann","gender":"F"},
             "globalConsents":[{"consentLevel":2,"userSelection":true,"appName":"Mobile Postcard"}]}
            """);

        var user = await Client().Users.WithEmail("ann@example.org").GetAsync("Mobile Postcard");

        http.ShouldHaveCalled("http://127.0.0.1:9/gcm/v2/user?appCode=%27Mobile%20Postcard%27&email=%27ann%40example.org%27");
        Assert.Equal(UserGender.Female, user.User.Gender);
        Assert.True(user.GlobalConsents[0].OptedIn);
        Assert.Equal(ConsentLevel.Level2, user.GlobalConsents[0].ConsentLevel);
    }

    [Fact]
    public async Task InvalidUpsertsAreRejectedBeforeSending()
    {
        using var http = new HttpTest();
        var users = Client().Users;

        var noIdentity = await Assert.ThrowsAsync<ValidationException>(() => users.UpsertAsync(new UpsertUserRequest()));
        Assert.Equal(3, noIdentity.Errors.Count());
        await Assert.ThrowsAsync<ValidationException>(() => users.UpsertAsync(new UpsertUserRequest
        {
            PingId = "p1",
            GlobalConsents = { new UpsertUserGlobalConsent { ConsentLevel = ConsentLevel.Level0, ApplicationName = "Mobile Postcard" } }
        }));
        http.ShouldNotHaveMadeACall();
    }
}
