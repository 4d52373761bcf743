using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Context;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers.Interfaces;

namespace Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers;

/// <summary>
/// A drawer with nothing to show of its own, for compound transforms whose sub-transforms do the
/// drawing: every step does nothing and yields no saved data.
/// </summary>
public class BaseViewableTransformDrawer : IViewableTransformDrawer
{
    public object ApplyOnPhotoEditorView(ApplyViewableTransformContext context) => null;

    public void DisapplyPhotoEditorView(DisapplyViewableTransformContext context)
    {
    }

    public object StartEditingPhotoEditorView(StartEditingViewableTransformContext context) => null;

    public void StopEditingPhotoEditorView(StopEditingViewableTransformContext context)
    {
    }
}
