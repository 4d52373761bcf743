/*
 * Resource view model callbacks: fetch the resource document asynchronously with an optional
 * cancellation token, save, close, or delete a given DrawImageTransform.
 */
using System.Threading;
using System.Threading.Tasks;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;

namespace Postcard.Mobile.Client.Core.Delegate.Customization.Resources
{
    public interface ICustomizationResourceViewModelDelegate
    {
        Task OnGetResourceDocumentAsync(CancellationToken cancellationToken = default);
        void OnSaveClick();
        void OnCloseClick();
        void OnDeleteClick(DrawImageTransform drawImageTransform);
    }
}
