/*
 * The untyped drawer every viewable transform asks for: saved data and editing saved data are
 * plain objects, so one factory can hold the drawers of all transform kinds.
 */
namespace Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers.Interfaces;

public interface IViewableTransformDrawer : IViewableTransformDrawer<object, object>
{
}
