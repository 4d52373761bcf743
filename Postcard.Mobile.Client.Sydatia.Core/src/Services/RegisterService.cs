/*
 * Builds an account registration payload from the app's user model and sends it to the account
 * creation API, along with the user info version reported by the app info service.
 */
using System.Threading.Tasks;

using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Api.Client;
using Postcard.Mobile.Client.Sydatia.Core.Models;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;

namespace Postcard.Mobile.Client.Sydatia.Core.Services;

public class RegisterService : IRegisterService
{
    IPostcardClient Client { get; }
    IAppInfosService AppInfosService { get; }

    public RegisterService(IPostcardClient client, IAppInfosService appInfosService)
    {
        Client = client;
        AppInfosService = appInfosService;
    }

    public async Task RegisterUserAsync(User user)
    {
        var dataUser = new UserRegisterBindingModel
        {
            Email = user.Email,
            Password = user.Password,
            ConfirmPassword = user.ConfirmPassword,
            Firstname = user.Firstname,
            Lastname = user.Lastname,
            Birthday = user.Birthday
        };

        // Errors from this call are not caught here and reach the caller.
        await Client.Account.CreateAsync(AppInfosService.UserInfoVersion, dataUser);
    }
}
