/*
 * Supplies the drawer that the base factory asks for, one hook per filter kind. The base
 * constructor calls each hook once and stores the result under its concrete filter type. One
 * factory therefore keeps a single drawer per filter type, and a lookup matches only the exact
 * runtime type of a filter.
 */
namespace Quaritro.Xamarin.PhotoEditor.ImageFilter.Drawers;

/// <summary>
/// Define a specialisation of <see cref="ImageFilterDrawerFactoryBase"/> for Android.
/// </summary>
public class ImageFilterDrawerFactory : ImageFilterDrawerFactoryBase
{
    /// <inheritdoc />
    protected override IImageFilterDrawer ColdImageFilterDrawer()
    {
        // These hooks run from the base constructor before this class's own initialization, so
        // they must not read instance state; here new refers to the drawer class, not to this
        // method of the same name.
        return new ColdImageFilterDrawer();
    }

    /// <inheritdoc />
    protected override IImageFilterDrawer ColorInvertImageFilterDrawer()
    {
        return new ColorInvertImageFilterDrawer();
    }

    /// <inheritdoc />
    protected override IImageFilterDrawer MonochromeImageFilterDrawer()
    {
        return new MonochromeImageFilterDrawer();
    }

    /// <inheritdoc />
    protected override IImageFilterDrawer SepiaImageFilterDrawer()
    {
        return new SepiaImageFilterDrawer();
    }

    /// <inheritdoc />
    protected override IImageFilterDrawer PastelImageFilterDrawer()
    {
        return new PastelImageFilterDrawer();
    }

    /// <inheritdoc />
    protected override IImageFilterDrawer WarmImageFilterDrawer()
    {
        return new WarmImageFilterDrawer();
    }

    /// <inheritdoc />
    protected override IImageFilterDrawer GrayscaleImageFilterDrawer()
    {
        return new GrayscaleImageFilterDrawer();
    }

    /// <inheritdoc />
    protected override IImageFilterDrawer PolaroidImageFilterDrawer()
    {
        return new PolaroidImageFilterDrawer();
    }

    /// <inheritdoc />
    protected override IImageFilterDrawer VintageImageFilterDrawer()
    {
        return new VintageImageFilterDrawer();
    }

    /// <inheritdoc />
    protected override IImageFilterDrawer EmbossImageFilterDrawer()
    {
        // Unlike the cold, invert and grayscale drawers, which use color matrices, this drawer
        // produces a convolution.
        return new EmbossImageFilterDrawer();
    }

    /// <inheritdoc />
    protected override IImageFilterDrawer SharpenImageFilterDrawer()
    {
        return new SharpenImageFilterDrawer();
    }
}
