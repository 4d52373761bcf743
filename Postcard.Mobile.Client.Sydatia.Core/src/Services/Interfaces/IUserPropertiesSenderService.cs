/*
 * Declares a synchronous send of a UserInfos model that returns nothing.
 */
using Postcard.Mobile.Client.Sydatia.Core.Models;

namespace Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces
{
    public interface IUserPropertiesSenderService
    {
        void Send(UserInfos userInfos);
    }
}
