/*
 * Event data naming the editor view whose image changed, along with the new image source.
 */
using Quaritro.Xamarin.PhotoEditor.Image;

namespace Quaritro.Xamarin.PhotoEditor.Events
{
  public class ImageChangedEventArgs : PhotoEditorViewEventArgs
  {
    public IImageSource Image { get; set; }

    public ImageChangedEventArgs(IPhotoEditorView photoEditorView)
      : base(photoEditorView)
    {
    }
  }
}
