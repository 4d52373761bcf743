/*
 * Sends three independent GET requests to the Graph API and deserializes each response into a
 * binding model with As<T>(true). Each URL builder appends its path to the baseUri it is given
 * relative to the configured base address, with the token appended. Album listing copies only non-empty
 * albums into a fresh model. Photo paging adds the caller's cursor as the after parameter. Picture
 * lookup requests only the images field.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Threading;
using System.Threading.Tasks;

namespace Quaritro.Facebook.Api.Client.Http.Resources {
    using BindingModel;
    using Response;
    using Quaritro.Facebook.Api.Client.Resources.Interfaces;

    public class FacebookHttpResource : HttpResource, IFacebookHttpResource {
        public FacebookHttpResource(HttpFacebookClient client, string relativeUri) :
            base(client, relativeUri) {

        }

        /// <summary>
        /// Only the album list carries over into the returned model; for counts 3, 0 and 5, the
        /// first and third albums are kept.
        /// </summary>
        public async Task<FacebookAlbumBindingModel> GetAlbum(
            string locale,
            CancellationToken cancellationToken) {
            var album = await _GetAsync(
                (baseUri) => $"{baseUri}me/albums" +
                             $"?fields=name,privacy,count,cover_photo&locale={locale}" +
                             $"&access_token={Client.Configuration.AccessToken}",
                null,
                cancellationToken
            ).As<FacebookAlbumBindingModel>(true);

            var vAlbum = new FacebookAlbumBindingModel();
            vAlbum.FacebookAlbumItems = new List<FacebookAlbumItemBindingModel>();

            //  Only albums with count > 0
            foreach (var item in album.FacebookAlbumItems) {
                if (item.Count != 0) {
                    vAlbum.FacebookAlbumItems.Add(item);
                }
            }
            return vAlbum;
        }

        /// <summary>
        /// A null next fetches the first page. Any other value is sent as after, so the service
        /// returns the page that follows that cursor. limit is passed through unchecked.
        /// </summary>
        public async Task<FacebookAlbumPicturesBindingModel> GetPicturesOfAlbum(
            int limit, string albumId, string next,
            CancellationToken cancellationToken) {
            FacebookAlbumPicturesBindingModel albumPictures;
            if (next == null) {
                albumPictures = await _GetAsync(
                    (baseUri) => $"{baseUri}{albumId}/photos" +
                                 $"?fields=id,name,created_time&limit={limit}" +
                                 $"&access_token={Client.Configuration.AccessToken}",
                    null,
                    cancellationToken
                ).As<FacebookAlbumPicturesBindingModel>(true);
            }
            else {
                albumPictures = await _GetAsync(
                    (baseUri) => $"{baseUri}{albumId}/photos" +
                                 $"?fields=id,name,created_time&limit={limit}" +
                                 $"&access_token={Client.Configuration.AccessToken}&after={next}",
                    null,
                    cancellationToken
                ).As<FacebookAlbumPicturesBindingModel>(true);
            }
            return albumPictures;
        }

        /// <summary>
        /// Asks for just the images field of one photo id, so the returned model holds that photo's
        /// image addresses.
        /// </summary>
        public async Task<FacebookPicturesBindingModel> GetPictureURL(
            string pictureId,
            CancellationToken cancellationToken) {
            var pictureUrl = _GetAsync(
                (baseUri) => $"{baseUri}{pictureId}" +
                             $"?fields=images" +
                             $"&access_token={Client.Configuration.AccessToken}",
                null,
                cancellationToken
            ).As<FacebookPicturesBindingModel>(true);

            return await pictureUrl;
        }
    }
}
