/*
 * Event data for an image source swap on an editor view, carrying the replaced and replacing
 * sources, both fixed at construction.
 */
using Quaritro.Xamarin.PhotoEditor.Image;

namespace Quaritro.Xamarin.PhotoEditor.Events
{
  public class ImageSourceChangedEventArgs : PhotoEditorViewEventArgs
  {
    public IImageSource OldImageSource { get; }

    public IImageSource NewImageSource { get; }

    public ImageSourceChangedEventArgs(IPhotoEditorView photoEditorView, IImageSource oldImageSource, IImageSource newImageSource)
      : base(photoEditorView)
    {
      OldImageSource = oldImageSource;
      NewImageSource = newImageSource;
    }
  }
}
