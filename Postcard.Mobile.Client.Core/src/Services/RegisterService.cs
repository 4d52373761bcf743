/*
 * Registers a new user on the server: RegisterUserAsync copies the fields of a client User into a
 * UserRegisterBindingModel and sends it through the API client's account resource, along with the
 * user info version read from the app-info service at call time.
 */
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Api.Client;
using Postcard.Mobile.Client.Core.Models;
using Postcard.Mobile.Client.Core.Services.Interfaces;

namespace Postcard.Mobile.Client.Core.Services
{
    public class RegisterService : IRegisterService
    {
        /// <summary>
        /// Both dependencies are set once in the constructor and only read afterwards.
        /// </summary>
        private IPostcardClient Client { get; }
        private IAppInfosService AppInfosService { get; }

        /// <summary>
        /// Constructor
        /// </summary>
        public RegisterService(
            IPostcardClient client,
            IAppInfosService appInfosService)
        {
            this.Client = client;
            AppInfosService = appInfosService;
        }

        /// <summary>
        /// Register a user
        /// </summary>
        public async Task RegisterUserAsync(User user)
        {
            // Fields are copied unchanged with no local checks, so ConfirmPassword is sent as
            // given rather than compared to Password here.
            var userRegisterBindingModel = new UserRegisterBindingModel
            {
                Email = user.Email,
                Password = user.Password,
                ConfirmPassword = user.ConfirmPassword,
                Firstname = user.Firstname,
                Lastname = user.Lastname,
                Birthday = user.Birthday,
            };

            // здесь создается юзер на сервере
            await Client.Account.CreateAsync(AppInfosService.UserInfoVersion, userRegisterBindingModel);
        }
    }
}
