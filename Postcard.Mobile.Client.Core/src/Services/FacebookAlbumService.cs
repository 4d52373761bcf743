/*
 * Wraps a Facebook HTTP client for album and picture lookups. ConfigureService sets the access
 * token on the client's configuration, which later requests through that client share, so it has
 * to run before any fetch. Each fetch awaits the client without resuming on the captured context.
 * AutoMapper then converts the client library's binding model into the API binding model of the
 * same name.
 */
using AutoMapper;
using Quaritro.Facebook.Api.Client.Http;
using Postcard.Mobile.Client.Core.Services.Interfaces;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Postcard.Mobile.Api.BindingModels;

namespace Postcard.Mobile.Client.Core.Services;

public class FacebookAlbumService : IFacebookAlbumService
{
    private HttpFacebookClient Client { get; }

    private IMapper Mapper;

    public FacebookAlbumService(HttpFacebookClient client, IMapper mapper)
    {
        Client = client;
        Mapper = mapper;
    }

    public void ConfigureService(string token)
    {
        // Mutates the injected client's configuration, so the token applies to every later request
        // made through that client instance.
        Client.Configuration.AccessToken = token;
    }

    public async Task<FacebookAlbumBindingModel> GetAlbum(CancellationToken cancellationToken)
    {
        // The current culture's name, such as "fr-FR", is passed to the album request.
        var result = await Client.Facebook
            .GetAlbum(CultureInfo.CurrentCulture.Name)
            .ConfigureAwait(false);
        return Mapper.Map<Quaritro.Facebook.Api.Client.BindingModel.FacebookAlbumBindingModel, FacebookAlbumBindingModel>(result);
    }

    public async Task<FacebookAlbumPicturesBindingModel> GetPicturesOfAlbum(
        int limit,
        string albumId,
        string next,
        CancellationToken cancellationToken)
    {
        Quaritro.Facebook.Api.Client.BindingModel.FacebookAlbumPicturesBindingModel result;
        // A null cursor requests the first page. Otherwise the cursor is forwarded to fetch the
        // following page, using the same limit and album id.
        if (next == null)
        {
            result = await Client.Facebook.
                GetPicturesOfAlbum(limit, albumId)
                .ConfigureAwait(false);
        }
        else
        {
            result = await Client.Facebook
                .GetPicturesOfAlbum(limit, albumId, next)
                .ConfigureAwait(false);
        }

        return Mapper.Map<Quaritro.Facebook.Api.Client.BindingModel.FacebookAlbumPicturesBindingModel, Postcard.Mobile.Api.BindingModels.FacebookAlbumPicturesBindingModel>(result);
    }

    public async Task<FacebookPicturesBindingModel> GetPictureURL(
        string pictureId,
        CancellationToken cancellationToken)
    {
        var result = await Client.Facebook
            .GetPictureURL(pictureId)
            .ConfigureAwait(false);
        return Mapper.Map<Quaritro.Facebook.Api.Client.BindingModel.FacebookPicturesBindingModel, Postcard.Mobile.Api.BindingModels.FacebookPicturesBindingModel>(result);
    }
}
