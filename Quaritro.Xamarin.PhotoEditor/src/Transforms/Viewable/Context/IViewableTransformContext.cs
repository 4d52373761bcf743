/*
 * Pairs a viewable transform with the editor view showing it; both properties are settable, so a
 * context can be filled in after it is created.
 */
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;

namespace Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Context
{
    public interface IViewableTransformContext<TPhotoEditorView, TTransform>
        where TPhotoEditorView : class, IPhotoEditorView
        where TTransform : class, IViewableTransform
    {
        TTransform Transform { get; set; }

        TPhotoEditorView PhotoEditorView { get; set; }
    }
}
