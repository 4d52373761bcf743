/*
 * Register-screen actions: an awaitable OnConnectClickAsync and a synchronous OnConsultCguClick.
 */
namespace Postcard.Mobile.Client.Core.Delegate.Register;

public interface IRegisterViewModelDelegate
{
    Task OnConnectClickAsync();
    void OnConsultCguClick();
}
