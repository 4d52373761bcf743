using Quaritro.Xamarin.PhotoEditor.ImageFilter.Drawers;
using Quaritro.Xamarin.PhotoEditor.ImageFilter.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Localization;
using Quaritro.Xamarin.PhotoEditor.Serialization.ImageFilters;

namespace Quaritro.Xamarin.PhotoEditor.ImageFilter;

/// <summary>
/// Warm color filter for warming up your pictures
/// </summary>
public class WarmImageFilter : ImageFilter, IWarmImageFilter
{
    /// <inheritdoc/>
    public override string Title => Texts.FilterWarm;

    /// <inheritdoc/>
    public override string Description => "No Parameters";

    /// <summary>
    /// The serialization data for a warm filter
    /// </summary>
    public struct ImageFilterData : IImageFilterData<WarmImageFilter>
    {
        /// <summary>
        /// Create this Data from a warm filter
        /// </summary>
        public ImageFilterData(WarmImageFilter filter)
        {
        }

        /// <summary>
        /// Recreate a warm filter instance from this data object
        /// </summary>
        public WarmImageFilter GenerateFilter()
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

    /// <summary>
    /// The intensity of this filter
    /// </summary>
    public Helpers.Percent Intensity { get; set; } = 1f;
}
