/*
 * Collects every photo editor view reachable from a starting view, in the order visited, by
 * walking each view's transforms and descending into the views that layout, overlay and recursive
 * transforms resolve. Visit(IPhotoEditorView) records a view and makes it the current parent, and
 * Visit(IImageTransform) uses that parent to resolve nested views before re-entering through
 * Accept. Plugins and image sources contribute nothing.
 */
using System.Collections.Generic;
using Quaritro.Xamarin.PhotoEditor.Image;
using Quaritro.Xamarin.PhotoEditor.Plugins;
using Quaritro.Xamarin.PhotoEditor.Transforms;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;

namespace Quaritro.Xamarin.PhotoEditor.Visitor
{
  public class EnumerablePhotoEditorViewVisitor : IPhotoEditorViewVisitor, ITransformVisitor
  {
    private IPhotoEditorView _currentPhotoEditorView;

    private readonly List<IPhotoEditorView> _photoEditorViews = new List<IPhotoEditorView>();

    public List<IPhotoEditorView> PhotoEditorViews
    {
      get { return _photoEditorViews; }
    }


    public void Visit(IPhotoEditorView photoEditorView)
    {
      // Saving and restoring the parent lets nested views resolve against the right view; for a
      // root R with one layout of two overlays, the list becomes R and then both overlay views.
      IPhotoEditorView saveParentPhotoEditorView = _currentPhotoEditorView;
      _currentPhotoEditorView = photoEditorView;
      _photoEditorViews.Add(photoEditorView);

      foreach (IViewableTransform transform in photoEditorView.Transforms)
      {
        transform.Accept(this);
      }

      _currentPhotoEditorView = saveParentPhotoEditorView;
    }

    public void Visit(Interfaces.IImageTransform transform)
    {
      // Only the first matching branch runs, so a layout transform is handled solely through its
      // overlays.
      if (transform is LayoutTransform layoutTransform)
      {
        foreach (ImageOverlayTransform imageOverlay in ((ICompoundTransform<ImageOverlayTransform>)layoutTransform).SubTransforms)
        {
          IPhotoEditorView photoEditorView = layoutTransform.GetImageOverlayTransformPhotoEditorView(_currentPhotoEditorView, imageOverlay);
          photoEditorView.Accept(this);
        }
      }
      else if (transform is IRecursiveEditorViewViewableTransform recursiveEditorViewViewableTransform)
      {
        IPhotoEditorView photoEditorView = recursiveEditorViewViewableTransform.GetEditorView(_currentPhotoEditorView);
        photoEditorView.Accept(this);
      }
      else if (transform is Transforms.Interfaces.ICompoundTransform compoundTransform)
      {
        foreach (Interfaces.IImageTransform subTransform in compoundTransform.SubTransforms)
        {
          subTransform.Accept(this);
        }
      }
    }

    public void Visit(IPlugin plugin)
    {
    }

    public void Visit(IImageSource imageSource)
    {
    }
  }
}
