/*
 * Runs the HTTP Facebook client against the ServerFixture test server, whose /graph path serves an
 * album and its pictures from the fixture's folder. One test walks from the album to a page of
 * pictures and then to the picture URL, and compares the downloaded bytes with the file on disk.
 * The other test shows that a token the server refuses raises an HttpRequestException.
 */
using Quaritro.Facebook.Api.Client.Http;
using Quaritro.Facebook.Api.Client.Http.Configuration;
using Xunit;

namespace Postcard.Tests;

[Collection("server")]
public class FacebookClientTests(ServerFixture server)
{
    private HttpFacebookClient Client(string token = "fb") =>
        new(new HttpFacebookClientConfiguration(server.Url + "/graph", true) { AccessToken = token });

    [Fact]
    public async Task AlbumsAndTheirPicturesAreRead()
    {
        var facebook = Client().Facebook;

        var album = Assert.Single((await facebook.GetAlbum("fr_BE")).FacebookAlbumItems);
        var page = await facebook.GetPicturesOfAlbum(1, album.Id);
        var picture = Assert.Single((await facebook.GetPictureURL(album.CoverId)).Pictures);

        Assert.Equal("Holidays", album.Name);
        Assert.Equal(album.CoverId, Assert.Single(page.FacebookAlbumPicturesItems).Id);
        // The page after page.After is empty, so the album holds exactly one picture.
        Assert.Empty((await facebook.GetPicturesOfAlbum(1, album.Id, page.After)).FacebookAlbumPicturesItems);
        Assert.Equal(16, picture.Width);
        Assert.Equal(File.ReadAllBytes(Path.Combine(server.Folder, "Holidays", "beach.png")), await new HttpClient().GetByteArrayAsync(picture.Source));
    }

    [Fact]
    public async Task AWrongTokenIsRefused()
    {
        await Assert.ThrowsAsync<HttpRequestException>(() => Client("other").Facebook.GetAlbum("fr_BE"));
    }
}
