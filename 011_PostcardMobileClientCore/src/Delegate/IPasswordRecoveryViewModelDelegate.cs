using System.Threading.Tasks;

namespace Postcard.Mobile.Client.Core.Delegate
{
    public interface IPasswordRecoveryViewModelDelegate
    {
        Task OnConfirmClickAsync();
    }
}
