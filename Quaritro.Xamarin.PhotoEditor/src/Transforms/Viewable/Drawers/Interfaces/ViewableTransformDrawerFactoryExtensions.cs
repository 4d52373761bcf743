using Quaritro.Xamarin.PhotoEditor.Interfaces;

namespace Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers.Interfaces;

/// <summary>
/// Contains extensions methods for <see cref="IViewableTransformDrawerFactory"/>
/// </summary>
public static class ViewableTransformDrawerFactoryExtensions
{
    /// <summary>
    /// Return the drawer registered for the transform's type, or throw when there is none.
    /// </summary>
    public static IViewableTransformDrawer GetTransformDrawer<TTransform>(this IViewableTransformDrawerFactory factory, TTransform transform) where TTransform : IImageTransform
    {
        ArgumentNullException.ThrowIfNull(factory);
        if (factory.TryGetTransformDrawer(transform, out var drawer))
            return drawer;
        throw new InvalidOperationException($"This factory : {factory.GetType().FullName} cannot find a drawer for transform : {transform?.GetType().Name}");
    }
}
