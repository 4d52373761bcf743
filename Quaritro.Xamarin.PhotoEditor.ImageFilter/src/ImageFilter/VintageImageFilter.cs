using Quaritro.Xamarin.PhotoEditor.ImageFilter.Drawers;
using Quaritro.Xamarin.PhotoEditor.ImageFilter.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Localization;
using Quaritro.Xamarin.PhotoEditor.Serialization.ImageFilters;

namespace Quaritro.Xamarin.PhotoEditor.ImageFilter;

/// <summary>
/// A Vintage filter, the old style
/// </summary>
public class VintageImageFilter : ImageFilter, IVintageImageFilter
{
    /// <inheritdoc/>
    public override string Title => Texts.FilterVintage;

    /// <inheritdoc/>
    public override string Description => "No Parameters";

    /// <summary>
    /// The serialization data for a vintage filter
    /// </summary>
    public struct ImageFilterData : IImageFilterData<VintageImageFilter>
    {
        /// <summary>
        /// Create this Data from a vintage filter
        /// </summary>
        public ImageFilterData(VintageImageFilter filter)
        {
        }

        /// <summary>
        /// Recreate a vintage filter instance from this data object
        /// </summary>
        public VintageImageFilter GenerateFilter()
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
