namespace Quaritro.Xamarin.PhotoEditor.ImageFilter.Drawers;

/// <summary>
/// Base implementation of a draw filter factory class
/// </summary>
public abstract class ImageFilterDrawerFactoryBase : IImageFilterDrawerFactory
{
    private IDictionary<Type, IImageFilterDrawer> _drawers = new Dictionary<Type, IImageFilterDrawer>();

    /// <summary>
    /// Cold image filter drawer
    /// </summary>
    protected abstract IImageFilterDrawer ColdImageFilterDrawer();
    /// <summary>
    /// Color invert image filter drawer
    /// </summary>
    protected abstract IImageFilterDrawer ColorInvertImageFilterDrawer();
    /// <summary>
    /// Monochrome image filter drawer
    /// </summary>
    protected abstract IImageFilterDrawer MonochromeImageFilterDrawer();
    /// <summary>
    /// Sepia image filter drawer
    /// </summary>
    protected abstract IImageFilterDrawer SepiaImageFilterDrawer();
    /// <summary>
    /// Pastel image filter drawer
    /// </summary>
    protected abstract IImageFilterDrawer PastelImageFilterDrawer();
    /// <summary>
    /// Warm image filter drawer
    /// </summary>
    protected abstract IImageFilterDrawer WarmImageFilterDrawer();
    /// <summary>
    /// Grayscale image filter drawer
    /// </summary>
    protected abstract IImageFilterDrawer GrayscaleImageFilterDrawer();
    /// <summary>
    /// Polaroid image filter drawer
    /// </summary>
    protected abstract IImageFilterDrawer PolaroidImageFilterDrawer();
    /// <summary>
    /// Vintage image filter drawer
    /// </summary>
    protected abstract IImageFilterDrawer VintageImageFilterDrawer();
    /// <summary>
    /// Emboss image filter drawer
    /// </summary>
    protected abstract IImageFilterDrawer EmbossImageFilterDrawer();
    /// <summary>
    /// Sharpen image filter drawer
    /// </summary>
    protected abstract IImageFilterDrawer SharpenImageFilterDrawer();

    /// <inheritdoc/>
    public ImageFilterDrawerFactoryBase()
    {
        RegisterDrawer<ColdImageFilter>(ColdImageFilterDrawer());
        RegisterDrawer<ColorInvertImageFilter>(ColorInvertImageFilterDrawer());
        RegisterDrawer<MonochromeImageFilter>(MonochromeImageFilterDrawer());
        RegisterDrawer<SepiaImageFilter>(SepiaImageFilterDrawer());
        RegisterDrawer<PastelImageFilter>(PastelImageFilterDrawer());
        RegisterDrawer<WarmImageFilter>(WarmImageFilterDrawer());
        RegisterDrawer<GrayscaleImageFilter>(GrayscaleImageFilterDrawer());
        RegisterDrawer<PolaroidImageFilter>(PolaroidImageFilterDrawer());
        RegisterDrawer<VintageImageFilter>(VintageImageFilterDrawer());
        RegisterDrawer<EmbossImageFilter>(EmbossImageFilterDrawer());
        RegisterDrawer<SharpenImageFilter>(SharpenImageFilterDrawer());
    }

    /// <inheritdoc />
    public bool TryGetDrawerForFilter(IImageFilter filter, out IImageFilterDrawer drawer)
    {
        ArgumentNullException.ThrowIfNull(filter);
        return _drawers.TryGetValue(filter.GetType(), out drawer);
    }

    /// <summary>
    /// Registers a drawer by filter type
    /// </summary>
    /// <typeparam name="TFilter">The filter type</typeparam>
    private void RegisterDrawer<TFilter>(IImageFilterDrawer drawer)
    {
        ArgumentNullException.ThrowIfNull(drawer);
        var key = typeof(TFilter);
        if (!_drawers.TryAdd(key, drawer))
            throw new ArgumentException($"A drawer for the filter '{key.Name}' is already registered", nameof(TFilter));
    }
}

/// <summary>
/// Contains extensions methods for <see cref="IImageFilterDrawerFactory"/>
/// </summary>
public static class ImageFilterDrawerFactoryExtensions
{
    /// <summary>
    /// Return a drawer of <see cref="IImageFilterDrawer" /> from a filter instance
    /// </summary>
    /// <typeparam name="TFilter">The filter type</typeparam>
    /// <param name="factory">The image filter drawer factory</param>
    /// <param name="filter">The filter to try to find a drawer for</param>
    public static IImageFilterDrawer GetDrawerForFilter<TFilter>(this IImageFilterDrawerFactory factory, TFilter filter) where TFilter : IImageFilter
    {
        ArgumentNullException.ThrowIfNull(factory);
        if (factory.TryGetDrawerForFilter(filter, out var drawer))
            return drawer;
        throw new InvalidOperationException($"This drawer : {factory.GetType().FullName} cannot find a drawer for filter : {typeof(TFilter).Name}");
    }
}
