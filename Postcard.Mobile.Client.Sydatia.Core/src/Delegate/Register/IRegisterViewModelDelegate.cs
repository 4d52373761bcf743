/*
 * Declares an awaitable connect handler and a synchronous Cgu consult handler.
 */
using System.Threading.Tasks;

namespace Postcard.Mobile.Client.Sydatia.Core.Delegate.Register;

public interface IRegisterViewModelDelegate
{
    public Task OnConnectClickAsync();

    public void OnConsultCguClick();
}
