/*
 * Album reader: ConfigureService takes a token string, and async calls then fetch an album,
 * pictures of an album, and a picture's URL.
 */
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Client.Resources.Localizer;

namespace Postcard.Mobile.Client.Core.Services.Interfaces
{
    public interface IFacebookAlbumService
    {
        void ConfigureService(string token);
        Task<FacebookAlbumBindingModel> GetAlbum(CancellationToken cancellationToken = default);
        /// <summary>
        /// next defaults to null, so a first request can omit it, while limit and albumId are
        /// always required.
        /// </summary>
        Task<FacebookAlbumPicturesBindingModel> GetPicturesOfAlbum(int limit, string albumId, string next = null, CancellationToken cancellationToken = default);
        Task<FacebookPicturesBindingModel> GetPictureURL(string pictureId, CancellationToken cancellationToken = default);
    }
}
