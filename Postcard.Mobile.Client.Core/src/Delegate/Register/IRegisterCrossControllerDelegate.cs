/*
 * Registration outcomes for the controller: success carries a User and a PostCookie, errors carry
 * a message, and OnNoInternet has no payload.
 */
using Postcard.Mobile.Api.Client.Http.Interfaces;
using Postcard.Mobile.Client.Core.Models;

namespace Postcard.Mobile.Client.Core.Delegate.Register;

public interface IRegisterCrossControllerDelegate
{
    void OnRegisterSuccess(User user, PostCookie postCookie);
    void OnRegisterError(string error);
    void OnConsultCgu(string url);
    void OnNoInternet();
}
