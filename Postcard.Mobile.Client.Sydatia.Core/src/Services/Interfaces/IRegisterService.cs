/*
 * Declares one asynchronous operation that registers a User model.
 */
using Postcard.Mobile.Client.Sydatia.Core.Models;

namespace Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces
{
    public interface IRegisterService
    {
        Task RegisterUserAsync(User user);
    }
}
