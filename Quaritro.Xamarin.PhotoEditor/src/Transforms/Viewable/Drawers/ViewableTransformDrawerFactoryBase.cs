using System.Collections.Concurrent;
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers.Interfaces;

namespace Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers;

/// <summary>
/// Base of a drawer factory: a drawer per transform type, the default viewable transforms
/// registered at construction and more added through <see cref="RegisterDrawer{TTransform}"/>, or
/// for every factory through <see cref="AddStaticDrawer{TTransform}"/>.
/// </summary>
public abstract class ViewableTransformDrawerFactoryBase : IViewableTransformDrawerFactory
{
    private static readonly ConcurrentDictionary<Type, Func<IViewableTransformDrawer>> StaticDrawers = new();

    private readonly IDictionary<Type, IViewableTransformDrawer> _drawers = new Dictionary<Type, IViewableTransformDrawer>();

    protected abstract IViewableTransformDrawer ColorOverlayDrawer();
    protected abstract IViewableTransformDrawer ImageOverlayDrawer();
    protected abstract IViewableTransformDrawer RotateDrawer();
    protected abstract IViewableTransformDrawer CropDrawer();
    protected abstract IViewableTransformDrawer LayoutDrawer();
    protected abstract IViewableTransformDrawer CropRotateDrawer();
    protected abstract IViewableTransformDrawer TextDrawer();
    protected abstract IViewableTransformDrawer DrawImage();
    protected abstract IViewableTransformDrawer DrawImageOverlay();

    protected ViewableTransformDrawerFactoryBase()
    {
        RegisterDrawer<ColorOverlayTransform>(ColorOverlayDrawer());
        RegisterDrawer<ImageOverlayTransform>(ImageOverlayDrawer());
        RegisterDrawer<RotateTransform>(RotateDrawer());
        RegisterDrawer<CropTransform>(CropDrawer());
        RegisterDrawer<LayoutTransform>(LayoutDrawer());
        RegisterDrawer<CropRotateTransform>(CropRotateDrawer());
        RegisterDrawer<DrawTextTransform>(TextDrawer());
        RegisterDrawer<DrawImageTransform>(DrawImage());
        RegisterDrawer<DrawImageOvelayTransform>(DrawImageOverlay());
    }

    /// <inheritdoc />
    public bool TryGetTransformDrawer(IImageTransform transform, out IViewableTransformDrawer drawer)
    {
        ArgumentNullException.ThrowIfNull(transform);
        var key = transform.GetType();
        if (_drawers.TryGetValue(key, out drawer))
            return true;
        // A drawer added for every factory is made for this one the first time it is asked for.
        if (!StaticDrawers.TryGetValue(key, out var createDrawer))
            return false;
        drawer = createDrawer();
        _drawers[key] = drawer;
        return true;
    }

    /// <inheritdoc />
    public void RegisterDrawer<TTransform>(IViewableTransformDrawer drawer)
    {
        ArgumentNullException.ThrowIfNull(drawer);
        var key = typeof(TTransform);
        if (!_drawers.TryAdd(key, drawer))
            throw new ArgumentException($"A drawer for the transform '{key.Name}' is already registered", nameof(TTransform));
    }

    /// <inheritdoc />
    public bool IsAlreadyRegistered<TTransform>()
    {
        return _drawers.ContainsKey(typeof(TTransform)) || StaticDrawers.ContainsKey(typeof(TTransform));
    }

    /// <summary>
    /// Makes every factory, those made before included, draw <typeparamref name="TTransform"/> with a
    /// drawer from <paramref name="createDrawer"/>; a later call for the same type replaces it.
    /// </summary>
    public static void AddStaticDrawer<TTransform>(Func<IViewableTransformDrawer> createDrawer)
    {
        ArgumentNullException.ThrowIfNull(createDrawer);
        StaticDrawers[typeof(TTransform)] = createDrawer;
    }
}
