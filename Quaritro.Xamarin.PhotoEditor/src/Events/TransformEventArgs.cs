/*
 * Event data for transform changes on an editor view. The pushed and popped subclasses let
 * handlers tell the direction apart by type, and the transform is assigned after construction.
 */
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;

namespace Quaritro.Xamarin.PhotoEditor.Events
{
  public class TransformEventArgs : PhotoEditorViewEventArgs
  {
    public IViewableTransform Transform { get; set; }

    public TransformEventArgs(IPhotoEditorView photoEditorView)
      : base(photoEditorView)
    {
    }
  }

  public class TransformPushedEventArgs : TransformEventArgs
  {
    public TransformPushedEventArgs(IPhotoEditorView photoEditorView)
      : base(photoEditorView)
    {
    }
  }

  public class TransformPoppedEventArgs : TransformEventArgs
  {
    public TransformPoppedEventArgs(IPhotoEditorView photoEditorView)
      : base(photoEditorView)
    {
    }
  }
}
