/*
 * Text customization callbacks: access to the photo editor view, the editor and the view size,
 * conversion of a bitmap to an image source, and notices when a DrawTextTransform is touched or
 * saved, on close, and when text should be added.
 */
using System.Drawing;
using Quaritro.Image.Transformations.Maui.Foundations.Transformations;
using Quaritro.Xamarin.PhotoEditor;
using Quaritro.Xamarin.PhotoEditor.Image;
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;

namespace Postcard.Mobile.Client.Core.Delegate.Customization
{
    public interface ICustomizationTextCrossControllerDelegate
    {
        IPhotoEditorView GetPhotoEditorView();
        IPhotoEditor GetPhotoEditor();
        Size GetPhotoEditorViewSize();
        IImageSource GetImageSource(IBitmap bitmap);
        void DidDrawerGetTouch(DrawTextTransform drawTransform);
        void SaveClick(DrawTextTransform transform);
        void CloseClick();
        void GoToAddText();
    }
}
