/*
 * A drawer for overlay transforms that can return an editor view embedded in them, found from
 * their saved data.
 */
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers.Interfaces;

namespace Quaritro.Xamarin.PhotoEditor.Transforms.Viewable
{
    public interface IImageOverlayTransformDrawer : IViewableTransformDrawer, IViewableTransformDrawer<object, object>
    {
        IPhotoEditorView GetEmbbededPhotoEditorView(object savedData);

    }
}
