using Quaritro.Facebook.Api.Client.Http;
using Quaritro.Facebook.Api.Client.Http.Configuration;
using Xunit;
using static Postcard.Tests.AddressValidationClientTests;

namespace Postcard.Tests;

public class FacebookClientTests
{
    private static HttpFacebookClient Client(string url) =>
        new(new HttpFacebookClientConfiguration(url, true) { AccessToken = "tok" });

    [Fact]
    public async Task OnlyNonEmptyAlbumsAreKept()
    {
        var (listener, url) = Listen();
        using var _ = listener;
        var served = ServeOnce(listener, 200, """
            {"data":[{"id":"a1","name":"One","count":3,"cover_photo":{"id":"c1"}},
                     {"id":"a2","name":"Empty","count":0},
                     {"id":"a3","name":"Three","count":5}]}
            """);

        var albums = await Client(url).Facebook.GetAlbum("fr_BE");

        Assert.Equal("/me/albums?fields=name,privacy,count,cover_photo&locale=fr_BE&access_token=tok", (await served).Path);
        Assert.Equal(new[] { "a1", "a3" }, albums.FacebookAlbumItems.Select(a => a.Id));
        Assert.Equal("c1", albums.FacebookAlbumItems[0].CoverId);
    }

    [Fact]
    public async Task PicturesArePagedWithTheCursor()
    {
        var (listener, url) = Listen();
        using var _ = listener;
        var served = ServeOnce(listener, 200, """
            {"data":[{"id":"p1","created_time":"2020-05-01T10:00:00+0000"}],
             "paging":{"cursors":{"before":"b1","after":"n2"}}}
            """);

        var pictures = await Client(url).Facebook.GetPicturesOfAlbum(10, "a1", "n1");

        Assert.Equal("/a1/photos?fields=id,name,created_time&limit=10&access_token=tok&after=n1", (await served).Path);
        Assert.Equal("p1", pictures.FacebookAlbumPicturesItems[0].Id);
        Assert.Equal("n2", pictures.After);
    }
}
