/*
 * Declares the outcomes a registration flow reports: success with a User and a PostCookie, an
 * error message, a request to consult Cgu at a given URL, and no internet.
 */
using Postcard.Mobile.Api.Client.Http.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Models;

namespace Postcard.Mobile.Client.Sydatia.Core.Delegate.Register;

public interface IRegisterCrossControllerDelegate
{
    public void OnRegisterSuccess(User user, PostCookie postCookie);

    public void OnRegisterError(string error);

    public void OnConsultCgu(string url);

    public void OnNoInternet();
}
