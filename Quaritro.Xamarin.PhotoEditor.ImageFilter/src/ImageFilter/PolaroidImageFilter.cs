using Quaritro.Xamarin.PhotoEditor.ImageFilter.Drawers;
using Quaritro.Xamarin.PhotoEditor.ImageFilter.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Localization;
using Quaritro.Xamarin.PhotoEditor.Serialization.ImageFilters;

namespace Quaritro.Xamarin.PhotoEditor.ImageFilter;

/// <summary>
/// A polaroid color filter that make your pictures looks awesome
/// </summary>
public class PolaroidImageFilter : ImageFilter, IPolaroidColorFilter
{
    /// <inheritdoc/>
    public override string Title => Texts.FilterPolaroid;

    /// <inheritdoc/>
    public override string Description => "Polaroid effect";

    /// <summary>
    /// The serialization data for a polaroid filter
    /// </summary>
    public struct ImageFilterData : IImageFilterData<PolaroidImageFilter>
    {
        /// <summary>
        /// Create this Data from a polaroid filter
        /// </summary>
        public ImageFilterData(PolaroidImageFilter filter)
        {
        }

        /// <summary>
        /// Recreate a polaroid filter instance from this data object
        /// </summary>
        public PolaroidImageFilter GenerateFilter()
        {
            return new();
        }
    }

    /// <inheritdoc/>
    public override IImageFilterData<IImageFilter> Data => new ImageFilterData(this);

    /// <inheritdoc/>
    public override IImageFilterDrawer GetDrawer(IImageFilterDrawerFactory drawerFactory)
    {
        return drawerFactory.GetDrawerForFilter(this);
    }
}
