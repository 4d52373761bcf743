/*
 * An async hook run when the webview starts loading a URL.
 */
using System.Threading.Tasks;

namespace Postcard.Mobile.Client.Core.Delegate
{
    public interface IWebviewViewModelDelegate
    {
        Task OnStartLoadUrlAsync(string url);
    }
}
