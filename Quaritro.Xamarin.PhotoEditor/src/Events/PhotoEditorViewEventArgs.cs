/*
 * Base event data for editor view events; the view can also be set after construction.
 */
using System;

namespace Quaritro.Xamarin.PhotoEditor.Events
{
  public class PhotoEditorViewEventArgs : EventArgs
  {
    public IPhotoEditorView PhotoEditorView { get; set; }

    public PhotoEditorViewEventArgs(IPhotoEditorView photoEditorView)
    {
      PhotoEditorView = photoEditorView;
    }
  }
}
