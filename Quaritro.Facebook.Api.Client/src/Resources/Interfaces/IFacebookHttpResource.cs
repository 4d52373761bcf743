/*
 * Declares the Facebook calls: fetch an album for a locale, page through an album's pictures limit
 * at a time from an optional next value, and get the sizes of one picture. Each call accepts an
 * optional cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;
using Quaritro.Facebook.Api.Client.BindingModel;

namespace Quaritro.Facebook.Api.Client.Resources.Interfaces {
    public interface IFacebookHttpResource {
        Task<FacebookAlbumBindingModel> GetAlbum(string locale, CancellationToken cancellationToken = default);

        Task<FacebookAlbumPicturesBindingModel> GetPicturesOfAlbum(int limit, string albumId, string next = null, CancellationToken cancellationToken = default);

        Task<FacebookPicturesBindingModel> GetPictureURL(string pictureId, CancellationToken cancellationToken = default);
    }
}
