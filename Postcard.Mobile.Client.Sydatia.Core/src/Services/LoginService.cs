using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Flurl;
using IdentityModel.Client;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Postcard.Mobile.Api.Client.Authorization;
using Postcard.Mobile.Api.Client.Exceptions;
using Postcard.Mobile.Api.Client.Http.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Authentication.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Handler.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Settings.Interfaces;

namespace Postcard.Mobile.Client.Sydatia.Core.Services
{
    /// <summary>
    /// Class <see cref="LoginService" /> -> Implements the <see cref="ILoginService" />.
    /// </summary>
    public class LoginService : ISydatiaLoginService, ILoginService
    {
        #region Properties

        private ICookieStore CookieStore { get; }
        private IUserInfosSettings UserInfosSettings { get; }
        private IClientAuthenticationService ClientAuthenticationService { get; }
        private IAuthorizationServiceConfiguration Config { get; }
        private IExceptionsInteractionHandler ExceptionsHandler { get; }
        private IBirthdayNotificationManager BirthdayNotificationManager { get; }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Method <see cref="LoginService" /> -> Initializes a new instance of <see cref="LoginService" />.
        /// </summary>
        /// <param name="cookieStore">The <see cref="ICookieStore" /> repository dependency injected.</param>
        /// <param name="userInfosSettings">The <see cref="IUserInfosSettings" /> settings dependency injected.</param>
        /// <param name="clientAuthenticationService">The <see cref="IClientAuthenticationService" /> service dependency injected.</param>
        /// <param name="cfg">The <see cref="IAuthorizationServiceConfiguration" /> configuration dependancy injected.</param>
        /// <param name="exceptionsHandler">The <see cref="IExceptionsInteractionHandler" /> handler for exceptions dependancy injected.</param>
        /// <param name="birthdayNotificationManager">The <see cref="IBirthdayNotificationManager" /> service that manages the birthday of the users</param>
        public LoginService(
            ICookieStore cookieStore,
            IUserInfosSettings userInfosSettings,
            IClientAuthenticationService clientAuthenticationService,
            IAuthorizationServiceConfiguration cfg,
            IExceptionsInteractionHandler exceptionsHandler,
            IBirthdayNotificationManager birthdayNotificationManager)
        {
            ArgumentNullException.ThrowIfNull(cookieStore);
            ArgumentNullException.ThrowIfNull(userInfosSettings);
            ArgumentNullException.ThrowIfNull(clientAuthenticationService);
            ArgumentNullException.ThrowIfNull(cfg);
            ArgumentNullException.ThrowIfNull(exceptionsHandler);
            ArgumentNullException.ThrowIfNull(birthdayNotificationManager);

            CookieStore = cookieStore;
            UserInfosSettings = userInfosSettings;
            ClientAuthenticationService = clientAuthenticationService;
            Config = cfg;
            ExceptionsHandler = exceptionsHandler;
            BirthdayNotificationManager = birthdayNotificationManager;
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Method <see cref="LoginWithTokenAsync(string,CancellationToken)" /> -> Login.
        /// </summary>
        /// <param name="token">The token used to login.</param>
        /// <param name="cancellationToken">The <see cref="CancellationToken" />.</param>
        /// <returns>The <see cref="Task" />.</returns>
        /// <exception cref="UnhandledAuthorizationException">
        /// Could not connect to the api endpoint! - connexionResponse
        /// </exception>
        /// <exception cref="UnhandledAuthorizationException">
        /// Authorization exception - connexionResponse
        /// </exception>
        public async Task<bool> LoginWithTokenAsync(string token, CancellationToken cancellationToken = default)
        {
            if (token == null)
            {
                throw new UnhandledAuthorizationException("Authorization exception");
            }

            try
            {
                using HttpClient cl = new HttpClient();
                cl.SetBearerToken(token);
                cl.DefaultRequestHeaders.Add("X-AppVersion", VersionTracking.CurrentVersion);
                cl.DefaultRequestHeaders.Add("X-Platform", DeviceInfo.Platform.ToString());
                var url = RemoveLastSegment(Config.BaseUrl).AppendPathSegments("api", "account", "Login");
                using HttpResponseMessage response = await cl.PostAsync(url, null, cancellationToken);

                if (!response.IsSuccessStatusCode)
                    throw new BadResultAuthorizationException();

                var cookie = response.Headers.GetValues("Set-Cookie").ElementAt(0);
                if (string.IsNullOrWhiteSpace(cookie))
                    throw new UnhandledAuthorizationException("Authorization exception");

                await SaveCookieAsync(cookie, cancellationToken);

                return true;
            }
            catch (ObsoleteAppVersionApiException ex)
            {
                ExceptionsHandler.Handle(ex);
                return false;
            }
            catch (Exception exception)
            {
                throw new UnhandledAuthorizationException("Authorization exception", exception);
            }
        }

        public async Task<bool> IsLoggedInAsync(CancellationToken cancellationToken)
        {
            var cookie = await CookieStore.RetrieveAsync(cancellationToken);
            if (cookie == null)
            {
                return false;
            }
            return !cookie.IsCookieExpired();
        }

        /// <summary>
        /// Method <see cref="LogOutAsync"/> -> Allow user to logout.
        /// </summary>
        /// <param name="cancellationToken">The <see cref="CancellationToken"/>.</param>
        /// <returns>The <see cref="Task"/> containing result.</returns>
        public async Task<bool> LogOutAsync(CancellationToken cancellationToken)
        {
            try
            {
                await CookieStore.ClearAsync(cancellationToken);
                await ClientAuthenticationService.LogoutAsync(true, cancellationToken);

                BirthdayNotificationManager.CancelAllNotifications();
                UserInfosSettings.CachedUserInfos = null;
                return true;
            }
            catch (ServerErrorException)
            {
                return false;
            }
            catch (RequestFailedException)
            {
                return false;
            }
        }

        /// <summary>
        /// Method <see cref="SaveCookieAsync" /> -> Saves the cookie in the device cache via <see cref="ICookieStore" />.
        /// </summary>
        /// <param name="cookie">The <see cref="string" /> of the cookie.</param>
        /// <param name="cancellationToken">The <see cref="CancellationToken"/>.</param>
        /// <returns>The <see cref="Task" />.</returns>
        private Task SaveCookieAsync(string cookie, CancellationToken cancellationToken)
        {
            var postCookie = new PostCookie(cookie);

            return CookieStore.SaveAsync(postCookie, cancellationToken);
        }

        /// <summary>
        /// Method <see cref="RemoveLastSegment" /> -> Allow to restore the base url back by removing the appended part.
        /// </summary>
        /// <param name="url">The <see cref="string" /> of the incoming url.</param>
        /// <returns>The <see cref="string" />.</returns>
        private string RemoveLastSegment(string url)
        {
            if (url == null)
            {
                return null;
            }

            return LastSegmentPattern.Replace(url, "$1$3");
        }

        private static readonly Regex LastSegmentPattern = new Regex(@"([^:]+://[^?]+)(/[^/?#]+)(.*$)", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        #endregion Methods
    }
}
