using Quaritro.Xamarin.PhotoEditor.ImageFilter.Drawers;
using Quaritro.Xamarin.PhotoEditor.ImageFilter.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Localization;
using Quaritro.Xamarin.PhotoEditor.Serialization.ImageFilters;

namespace Quaritro.Xamarin.PhotoEditor.ImageFilter;

/// <summary>
/// A sharpen filter to improve your pictures with more details
/// </summary>
public class SharpenImageFilter : ImageFilter, ISharpenImageFilter
{

    /// <inheritdoc/>
    public override string Title => Texts.FilterSharpen;

    /// <inheritdoc/>
    public override string Description => "No Parameters";

    /// <summary>
    /// The serialization data for a sharpen filter
    /// </summary>
    public struct ImageFilterData : IImageFilterData<SharpenImageFilter>
    {
        /// <summary>
        /// Create this Data from a sharpen filter
        /// </summary>
        public ImageFilterData(SharpenImageFilter filter)
        {
        }

        /// <summary>
        /// Recreate a sharpen filter instance from this data object
        /// </summary>
        public SharpenImageFilter GenerateFilter()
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
