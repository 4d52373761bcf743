/*
 * A registry of drawers keyed by transform type; TryGetTransformDrawer follows the Try pattern and
 * returns false when no drawer matches.
 */
using Quaritro.Xamarin.PhotoEditor.Interfaces;

namespace Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers.Interfaces
{
    public interface IViewableTransformDrawerFactory
    {
        bool TryGetTransformDrawer(IImageTransform transform, out IViewableTransformDrawer drawer);
        void RegisterDrawer<TTransform>(IViewableTransformDrawer drawer);
        bool IsAlreadyRegistered<TTransform>();
    }
}
