/*
 * Host contract for resource-based customization: saving an image source at a resource path,
 * loading one by path or by ResourceItem, access to the photo editor view, editor and size, and
 * building a transform that draws an image source. It also takes notices for touches, unzipped
 * resources, save, close, clearing the tmp directory and refreshing resources. Failures are
 * reported as no connection (with a flag for an existing cache), no image source, a document
 * version needing a newer app, or an unavailable resource.
 */
using System.Drawing;
using System.Threading.Tasks;
using Quaritro.Image.Transformations.Maui.Foundations.Transformations;
using Quaritro.Xamarin.PhotoEditor;
using Quaritro.Xamarin.PhotoEditor.Image;
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;
using Postcard.Mobile.Client.Core.Models.Resources;

namespace Postcard.Mobile.Client.Core.Delegate.Customization.Resources
{
    public interface ICustomizationResourceCrossControllerDelegate
    {
        Task SaveResourceItemAtPathAsync(string resourcePath, IImageSource imageSource);
        IImageSource GetResourceImageSource(ResourceItem resourceItem);
        IImageSource GetResourcePathImageSource(string resourcePath);
        IPhotoEditorView GetPhotoEditorView();
        IPhotoEditor GetPhotoEditor();
        IImageSource GetImageSource(IBitmap bitmap);
        Size GetPhotoEditorViewSize();
        IViewableTransform GetTransformToDrawImage(IImageSource imageSource);
        void DidDrawerGetTouch(DrawImageTransform drawImageTransform);
        void DidResourceUnzippedAtPath(string path);
        void SaveClick(IViewableTransform transforms);
        void CloseClick();
        void OnNoInternetConnection(bool hasCache);
        void OnNoImageSource();
        void OnClearTmpDirectory();
        void OnRefreshResources();
        void OnShouldUpdateAppVersionUncompatibleResourceDocumentVersion();
        void OnResourceNotAvailable();
        /// <summary>
        /// Read-only path of the directory that resources are extracted into.
        /// </summary>
        string ExtractResourceDirectoryPath { get; }
    }
}
