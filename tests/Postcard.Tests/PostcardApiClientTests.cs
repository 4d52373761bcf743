/*
 * Tests the app's API client in two ways. Most tests call the in-process server shared through the
 * "server" collection, using a chain of handlers that adds the login cookie and checks the app
 * version. The rest use a stub handler that returns a fixed status with an empty JSON body and
 * records what was sent. Each signed-in test first registers a fresh random email and logs in with
 * it, so tests never share an account. The assertions check both the data returned and which
 * exception type each failing call turns into.
 */
using System.IO.Compression;
using System.Net;
using System.Text;
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Api.BindingModels.Contact;
using Postcard.Mobile.Api.Client;
using Postcard.Mobile.Api.Client.Exceptions;
using Postcard.Mobile.Api.Client.Http;
using Postcard.Mobile.Api.Client.Http.Configuration;
using Postcard.Mobile.Api.Client.Http.Handlers;
using Postcard.Mobile.Api.Client.Http.Interfaces;
using Xunit;

namespace Postcard.Tests;

[Collection("server")]
public class PostcardApiClientTests(ServerFixture server)
{
    /// <summary>
    /// Stub for tests that need no network: every request gets the current Status with a "{}" JSON
    /// body. The request's content is kept as text in Body.
    /// </summary>
    private sealed class Server : HttpMessageHandler
    {
        public HttpStatusCode Status = HttpStatusCode.OK;
        public string Body;

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // Body is null only when the request carried no content object. An empty string means
            // content was sent but had nothing in it, which BodylessPost_SendsNoSerializedContent
            // relies on.
            Body = request.Content == null ? null : await request.Content.ReadAsStringAsync(cancellationToken);
            return new HttpResponseMessage(Status) { Content = new StringContent("{}", Encoding.UTF8, "application/json") };
        }
    }

    /// <summary>Keeps the login cookie the server sets, as the app's cookie store does.</summary>
    private sealed class Cookies : DelegatingHandler, ICookieStore
    {
        /// <summary>
        /// Only the latest captured cookie is held. Each response that sets a cookie replaces it.
        /// </summary>
        private PostCookie _cookie;

        /// <summary>
        /// UseCookies = false keeps the inner HttpClientHandler from managing cookies itself.
        /// Set-Cookie then reaches the handler chain, and Cookie headers come only from what the
        /// chain adds.
        /// </summary>
        public Cookies() : base(new HttpClientHandler { UseCookies = false }) { }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var response = await base.SendAsync(request, cancellationToken);
            if (response.Headers.TryGetValues("Set-Cookie", out var values))
            {
                // Only the first Set-Cookie value of a response is kept. Any others in the same
                // response are ignored.
                _cookie = new PostCookie(values.First());
            }
            return response;
        }

        /// <summary>
        /// Returns null until some response has set a cookie. SaveAsync and ClearAsync do nothing,
        /// so the held cookie changes only when a response sets a new one.
        /// </summary>
        public Task<PostCookie> RetrieveAsync(CancellationToken cancellationToken = default) => Task.FromResult(_cookie);
        public Task SaveAsync(PostCookie token, CancellationToken cancellationToken = default) => Task.CompletedTask;
        public Task ClearAsync(CancellationToken cancellationToken = default) => Task.CompletedTask;
    }

    /// <summary>
    /// The default loopback address has no port because stub handlers answer without any network
    /// call. The language passed is "en", which appears in the pay URL checked later.
    /// </summary>
    private static HttpPostcardClient Client(HttpMessageHandler handler, string url = "http://127.0.0.1/") =>
        new(new HttpClient(handler) { BaseAddress = new Uri(url) }, new HttpPostcardClientConfiguration(new LangProviderService("en")));

    private HttpPostcardClient ServerClient(string appVersion = null)
    {
        var cookies = new Cookies();
        // A request passes CookieDelegatingHandler first, then ObsoleteAppVersionExceptionHandler,
        // then Cookies, which makes the real HTTP call. Responses return in the reverse order.
        // Cookies is both the last handler and the store the outer handler reads from.
        var client = Client(new CookieDelegatingHandler(cookies) { InnerHandler = new ObsoleteAppVersionExceptionHandler { InnerHandler = cookies } }, server.Url);
        client.HttpClient.DefaultRequestHeaders.Add("X-Platform", "Android");
        // Defaults to "1.0.0", the version the server requires. Passing "0.9" is how
        // ResourcesConfigAndHitsAreServed gets the obsolete-version error.
        client.HttpClient.DefaultRequestHeaders.Add("X-AppVersion", appVersion ?? "1.0.0");
        return client;
    }

    private async Task<(HttpPostcardClient Client, string Email)> SignedIn()
    {
        // The "N" format gives 32 hex digits with no dashes, so every call creates an address no
        // earlier run has registered.
        var (client, email) = (ServerClient(), $"{Guid.NewGuid():N}@example.org");
        await client.Account.CreateAsync(3, new UserRegisterBindingModel { Email = email, Password = "pw", ConfirmPassword = "pw", Firstname = "Ann" });
        // Logging in makes the server set the cookie that Cookies keeps and that later calls on
        // this client send.
        await client.Account.LoginAsync(email, "pw");
        return (client, email);
    }

    [Fact]
    public async Task AnAccountIsRegisteredSignedInAndUpdated()
    {
        var (client, email) = await SignedIn();

        // A second registration with the same email must fail, even with a different password.
        await Assert.ThrowsAsync<AccountAlreadyExistException>(() => client.Account.CreateAsync(3, new UserRegisterBindingModel { Email = email, Password = "x", ConfirmPassword = "x" }));
        // A new account must accept the terms. Once AcceptCguAsync has run, the update below
        // reports ShouldAccept as false.
        Assert.True((await client.Account.UserInfosAsync(3)).GCU.ShouldAccept);
        await client.Account.AcceptCguAsync();
        var infos = await client.Account.UpdateUserInfosAsync(3, new UserInfosUpdateBindingModel { FirstName = "Anne", ReturnAddress = new() { City = "Namur", Country = new() { CodeISO = "BE" } } });

        Assert.Equal(("Anne", "Namur", false, 0f), (infos.FirstName, infos.ReturnAddress.City, infos.GCU.ShouldAccept, infos.Credits));
        // Transferring credits to the account's own email is expected to fail.
        await Assert.ThrowsAsync<RequestFailedException>(() => client.Account.CreditsTransferAsync(email));
        await client.Account.LogoutAsync();
        // After logout, both an authenticated call and a login with the wrong password surface as
        // NotLoggedInException.
        await Assert.ThrowsAsync<NotLoggedInException>(() => client.Account.UserInfosAsync(3));
        await Assert.ThrowsAsync<NotLoggedInException>(() => client.Account.LoginAsync(email, "wrong"));
    }

    [Fact]
    public async Task ACardIsUploadedPaidAndResent()
    {
        var (client, _) = await SignedIn();
        // Begins with the JPEG start-of-image and APP0 markers, then a few more bytes. The photo
        // downloaded later must match it byte for byte.
        var jpeg = new byte[] { 0xFF, 0xD8, 0xFF, 0xE0, 1, 2, 3 };
        var videoFile = Path.GetTempFileName();
        // 100 zero bytes, which agrees with the SizeInByte of 100 declared when the video is
        // created.
        File.WriteAllBytes(videoFile, new byte[100]);

        var photoId = await client.Card.UploadPhotoAsync(jpeg);
        var video = await client.Video.CreateVideoAsync(new CreateVideoBindingModel { FileName = "v.mp4", Duration = TimeSpan.FromSeconds(5), SizeInByte = 100 });
        // The file goes to the upload target that CreateVideoAsync returned in ConnectionString.
        await client.Card.UploadVideoAsync(videoFile, video.ConnectionString);
        var form = new MultipartFormDataContent();
        foreach (var (name, value) in new[] { ("FirstName", "Bob"), ("StreetAndNumber", "Rue Neuve, 1"), ("ZipCode", "1000"), ("City", "Bruxelles"), ("CountryCodeISO", "BE"), ("PhotoId", $"{photoId}"), ("VideoId", $"{video.Id}") })
        {
            // Every field is named "lines[0].Name", the form-binding key for the first line of the
            // order.
            form.Add(new StringContent(value), $"lines[0].{name}");
        }
        var payUrl = await client.Card.UploadCardsAsync(form, new HitServerBindingModel { PhoneId = "p1" }, default);
        // The order id is the last path segment of the pay URL. For example, ".../en/Card/Pay/17"
        // gives "17".
        var orderId = payUrl.Split('/').Last();

        Assert.Equal($"{server.Url}/en/Card/Pay/{orderId}", payUrl);
        // The pay page is fetched with a plain HttpClient that has no login cookie.
        Assert.Contains("never takes a payment", await new HttpClient().GetStringAsync(payUrl));
        // An unpaid order is refused with RequestFailedException. Id "999999" is reported as
        // ResendCardNotAvailableException instead.
        await Assert.ThrowsAsync<RequestFailedException>(() => client.CardApi.DetailsAsync(orderId));
        await Assert.ThrowsAsync<ResendCardNotAvailableException>(() => client.CardApi.DetailsAsync("999999"));
        // The order is marked paid directly in the server state, without going through the pay
        // page.
        server.State.MarkPaid(int.Parse(orderId));
        var details = await client.CardApi.DetailsAsync(orderId);
        Assert.Equal(("Bob", "BE"), (details.FirstName, details.CountryCodeISO));
        using var photo = new MemoryStream();
        await (await client.CardApi.ReadAsStreamAsync(details.PhotoUrl)).CopyToAsync(photo);
        Assert.Equal(jpeg, photo.ToArray());
        // Sharing needs the order's password, which is read straight from the server state.
        await client.Share.ShareFacebookAsync(new FacebookSharingBindingModel { OrderId = orderId, Password = server.State.Orders[int.Parse(orderId)].Password, fb_token = "t" });
        // A form holding only a country code "XX" must be refused by the upload.
        var invalid = new MultipartFormDataContent { { new StringContent("XX"), "lines[0].CountryCodeISO" } };
        await Assert.ThrowsAsync<RequestFailedException>(() => client.Card.UploadCardsAsync(invalid, new HitServerBindingModel(), default));
    }

    [Fact]
    public async Task ContactsAreSyncedSinceTheLastUpdate()
    {
        var (client, _) = await SignedIn();
        var id = Guid.NewGuid();

        var first = await client.Contacts.SyncAsync(new List<ContactUpsertBindingModel> { new() { Id = id, FirstName = "Ann", City = "Namur", Country = new() { CodeISO = "BE" } } });
        // Syncing nothing since the returned LastUpdate must return nothing, because no contact
        // changed after that moment.
        var again = await client.Contacts.SyncAsync(new List<ContactUpsertBindingModel>(), first[0].LastUpdate);

        Assert.Equal("Namur", Assert.Single(first).City);
        Assert.Empty(again);
    }

    [Fact]
    public async Task ResourcesConfigAndHitsAreServed()
    {
        var client = ServerClient();

        var filename = (await client.Stickers.GetVersionsAsync()).Versions["2"].Filename;
        // The downloaded stream must open as a zip archive holding stickers.json.
        using var zip = new ZipArchive(await client.Stickers.DownloadAsync(filename));
        var config = await client.RemoteAppConfig.RemoteConfigAsync(default);
        await client.Hit.HitServerAsync(new HitServerBindingModel { PhoneId = "hit-p1", Version = "1.0.0" });

        Assert.Contains(zip.Entries, e => e.Name == "stickers.json");
        Assert.Equal((2.5, "1.0.0"), (config.CardPrice, config.Android.RequiredVersion));
        // The phone id is unique to this test, so exactly one hit is counted for it.
        Assert.Equal(1, server.State.Hits["hit-p1"]);
        // A client sending version "0.9" is turned away, and the exception carries the server's
        // required version "1.0.0".
        Assert.Equal("1.0.0", (await Assert.ThrowsAsync<ObsoleteAppVersionApiException>(() => ServerClient("0.9").Overlays.GetVersionsAsync())).RequiredVersion);
    }

    [Fact]
    public async Task ServerErrorsBecomeServerErrorException()
    {
        // The stub answers 500, and the client maps that to ServerErrorException.
        await Assert.ThrowsAsync<ServerErrorException>(() => Client(new Server { Status = HttpStatusCode.InternalServerError }).Account.UserInfosAsync(1));
    }

    [Fact]
    public async Task BodylessPost_SendsNoSerializedContent()
    {
        var handler = new Server();

        await Client(handler).Account.AcceptCguAsync();

        // The body is "" rather than null, a serialized null or "{}": a content object is sent,
        // but it is empty.
        Assert.Equal("", handler.Body);
    }

    [Fact]
    public void PostCookie_WithoutExpires_FailsAsDecoderError()
    {
        var cookie = new PostCookie(".ASPXAUTH=tok; path=/");

        // A cookie string under a different name gives null Values.
        Assert.Null(new PostCookie("other=1").Values);
        // With no expires attribute, the expiry check throws a decoder exception instead of
        // returning true or false.
        Assert.Throws<PostCookieDecoderException>(() => cookie.IsCookieExpired());
    }
}
