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

public class PostcardApiClientTests
{
    private sealed class Server : HttpMessageHandler
    {
        public HttpStatusCode Status = HttpStatusCode.OK;
        public string Answer = "{}";
        public HttpRequestMessage Request;
        public string Body;

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            Request = request;
            Body = request.Content == null ? null : await request.Content.ReadAsStringAsync(cancellationToken);
            return new HttpResponseMessage(Status) { Content = new StringContent(Answer, Encoding.UTF8, "application/json") };
        }
    }

    private sealed class Cookies : ICookieStore
    {
        public Task<PostCookie> RetrieveAsync(CancellationToken cancellationToken = default) => Task.FromResult(new PostCookie(".ASPXAUTH=tok; expires=Wed, 21 Oct 2099 07:28:00 GMT; path=/"));
        public Task SaveAsync(PostCookie token, CancellationToken cancellationToken = default) => Task.CompletedTask;
        public Task ClearAsync(CancellationToken cancellationToken = default) => Task.CompletedTask;
    }

    private static HttpPostcardClient Client(HttpMessageHandler handler) =>
        new(new HttpClient(handler) { BaseAddress = new Uri("http://127.0.0.1/") }, new HttpPostcardClientConfiguration(new LangProviderService("en")));

    [Fact]
    public async Task UserInfos_GetsAndReadsTheAnswer()
    {
        var server = new Server { Answer = "{\"Email\":\"a@b.c\",\"NbCredits\":2.5}" };

        var infos = await Client(server).Account.UserInfosAsync(3);

        Assert.Equal(HttpMethod.Get, server.Request.Method);
        Assert.Equal("/api/account/UserInfos?version=3", server.Request.RequestUri.PathAndQuery);
        Assert.Equal("a@b.c", infos.Email);
        Assert.Equal(2.5f, infos.Credits);
    }

    [Fact]
    public async Task ContactsSync_PostsContactsAndReturnsServerList()
    {
        var id = Guid.NewGuid();
        var server = new Server { Answer = $"[{{\"Id\":\"{id}\",\"City\":\"Namur\",\"LastUpdate\":\"2024-05-01T00:00:00+00:00\"}}]" };

        var contacts = await Client(server).Contacts.SyncAsync(new List<ContactUpsertBindingModel> { new() { Id = id, FirstName = "Ann" } });

        Assert.Equal("/api/contacts/Sync", server.Request.RequestUri.PathAndQuery);
        Assert.Contains("\"FirstName\":\"Ann\"", server.Body);
        Assert.Equal("Namur", Assert.Single(contacts).City);
    }

    [Fact]
    public async Task UploadCards_PostsFormWithHitAndReturnsWebSafeId()
    {
        var server = new Server { Answer = "\"w5f\"" };
        var form = new MultipartFormDataContent { { new StringContent("Ann"), "lines[0].FirstName" } };

        var id = await Client(server).Card.UploadCardsAsync(form, new HitServerBindingModel { PhoneId = "p1" }, default);

        Assert.Equal("/api/card/Upload?PhoneId=p1", server.Request.RequestUri.PathAndQuery);
        Assert.Contains("Ann", server.Body);
        Assert.Equal("w5f", id);
    }

    [Fact]
    public async Task BodylessPost_SendsNoSerializedContent()
    {
        var server = new Server();

        await Client(server).Account.AcceptCguAsync();

        Assert.Equal("/api/account/AcceptCgu", server.Request.RequestUri.PathAndQuery);
        Assert.Equal("", server.Body);
    }

    [Theory]
    [InlineData(HttpStatusCode.Unauthorized, typeof(NotLoggedInException))]
    [InlineData(HttpStatusCode.InternalServerError, typeof(ServerErrorException))]
    [InlineData(HttpStatusCode.BadRequest, typeof(RequestFailedException))]
    public async Task ErrorStatus_BecomesRequestFailedException(HttpStatusCode status, Type expected)
    {
        var client = Client(new Server { Status = status });

        var e = await Assert.ThrowsAnyAsync<RequestFailedException>(() => client.Account.UserInfosAsync(1));

        Assert.IsType(expected, e);
    }

    [Fact]
    public async Task SpecificStatuses_BecomeTheirExceptions()
    {
        await Assert.ThrowsAsync<AccountAlreadyExistException>(() =>
            Client(new Server { Status = HttpStatusCode.Conflict }).Account.CreateAsync(1, new UserRegisterBindingModel { Email = "a@b.c" }));
        await Assert.ThrowsAsync<ResendCardNotAvailableException>(() =>
            Client(new Server { Status = HttpStatusCode.NotFound }).CardApi.DetailsAsync("42"));
    }

    [Fact]
    public async Task Handlers_SendCookieAndTurnUpgradeRequiredIntoObsoleteVersion()
    {
        var server = new Server { Status = HttpStatusCode.UpgradeRequired };
        var pipeline = new CookieDelegatingHandler(new Cookies()) { InnerHandler = new ObsoleteAppVersionExceptionHandler { InnerHandler = server } };

        await Assert.ThrowsAsync<ObsoleteAppVersionApiException>(() => Client(pipeline).Overlays.GetVersionsAsync());

        Assert.Equal(".aspxauth=tok", Assert.Single(server.Request.Headers.GetValues("Cookie")));
    }

    [Fact]
    public void PostCookie_WithoutExpires_FailsAsDecoderError()
    {
        var cookie = new PostCookie(".ASPXAUTH=tok; path=/");

        Assert.Null(new PostCookie("other=1").Values);
        Assert.Throws<PostCookieDecoderException>(() => cookie.IsCookieExpired());
    }
}
