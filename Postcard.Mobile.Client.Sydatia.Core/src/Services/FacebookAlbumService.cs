using AutoMapper;
using Quaritro.Facebook.Api.Client.Http;
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

namespace Postcard.Mobile.Client.Sydatia.Core.Services
{
    /// <summary>
    /// Class <see cref="FacebookAlbumService"/> -> Implements the <see cref="IFacebookAlbumService"/>.
    /// </summary>
    public class FacebookAlbumService : IFacebookAlbumService
    {
        #region Properties

        /// <summary>
        /// Property <see cref="Client"/> of type <see cref="HttpFacebookClient"/> -> Gets the http client in charge to interact with the api.
        /// </summary>
        private HttpFacebookClient Client { get; }

        /// <summary>
        /// Property <see cref="Mapper"/> of type <see cref="IMapper"/> -> Gets the mapper instance in charge to map the objects.
        /// </summary>
        private IMapper Mapper { get; }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Method <see cref="FacebookAlbumService"/> -> Initializes a new instance of <see cref="FacebookAlbumService"/>.
        /// </summary>
        /// <param name="client">The <see cref="HttpFacebookClient"/> http facebook client dependency injected.</param>
        /// <param name="mapper">The <see cref="IMapper"/> instance of the mapper.</param>
        public FacebookAlbumService(
            HttpFacebookClient client,
            IMapper mapper)
        {
            Client = client;
            Mapper = mapper;
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Method <see cref="ConfigureService(string)"/> -> Configures the service to interact with the api.
        /// </summary>
        public void ConfigureService(string token)
        {
            Client.Configuration.AccessToken = token;
        }

        /// <summary>
        /// Method <see cref="GetAlbum(CancellationToken)"/> -> Gets the available albums from Facebook.
        /// </summary>
        /// <returns>The <see cref="FacebookAlbumBindingModel"/> of the album.</returns>
        public async Task<FacebookAlbumBindingModel> GetAlbum(CancellationToken cancellationToken)
        {
            var albums = await Client.Facebook.GetAlbum(CultureInfo.CurrentCulture.Name).ConfigureAwait(false);
            return Mapper.Map<FacebookAlbumBindingModel>(albums);
        }

        /// <summary>
        /// Method <see cref="GetPicturesOfAlbum(int, string, string, CancellationToken)"/> -> Gets the picture by an album from Facebook.
        /// </summary>
        /// <param name="limit">The <see cref="int" /> of the limit of the picture. Max: 100.</param>
        /// <param name="albumId">The <see cref="string"/> of the album id from back.</param>
        /// <param name="next">The <see cref="string" /> of the next kept in memory to recall the addition of pictures.</param>
        /// <returns>The <see cref="FacebookAlbumPicturesBindingModel" /> of the pictures.</returns>
        public async Task<FacebookAlbumPicturesBindingModel> GetPicturesOfAlbum(int limit, string albumId, string next, CancellationToken cancellationToken)
        {
            Quaritro.Facebook.Api.Client.BindingModel.FacebookAlbumPicturesBindingModel pictures;

            // To handle the fisrt call without cursor
            if (next == null)
            {
                pictures = await Client.Facebook.GetPicturesOfAlbum(limit, albumId).ConfigureAwait(false);
            }
            else
            {
                pictures = await Client.Facebook.GetPicturesOfAlbum(limit, albumId, next).ConfigureAwait(false);
            }
            return Mapper.Map<FacebookAlbumPicturesBindingModel>(pictures);
        }

        /// <summary>
        /// Method <see cref="GetPictureURL(string, CancellationToken)"/> -> Gets the picture link for download.
        /// </summary>
        /// <param name="pictureId">The <see cref="string" /> of the picture id from back.</param>
        /// <returns>The <see cref="FacebookPicturesBindingModel" /> of the link.</returns>
        public async Task<FacebookPicturesBindingModel> GetPictureURL(string pictureId, CancellationToken cancellationToken)
        {
            var picture = await Client.Facebook.GetPictureURL(pictureId).ConfigureAwait(false);
            return Mapper.Map<FacebookPicturesBindingModel>(picture);
        }

        #endregion Methods
    }
}
