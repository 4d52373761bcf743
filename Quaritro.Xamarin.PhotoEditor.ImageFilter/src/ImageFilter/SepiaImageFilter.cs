using Quaritro.Xamarin.PhotoEditor.ImageFilter.Drawers;
using Quaritro.Xamarin.PhotoEditor.ImageFilter.Events;
using Quaritro.Xamarin.PhotoEditor.ImageFilter.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Localization;
using Quaritro.Xamarin.PhotoEditor.Serialization.ImageFilters;

namespace Quaritro.Xamarin.PhotoEditor.ImageFilter;

/// <summary>
/// A sepia filter, the famous image color effect.
/// </summary>
public class SepiaImageFilter : ImageFilter, ISepiaImageFilter
{
    private Helpers.Percent _intensity = 1f;

    /// <inheritdoc/>
    public Helpers.Percent Intensity
    {
        get => _intensity;
        set
        {
            if (_intensity == value)
                return;
            _intensity = value;
            OnChanged(new ImageFilterChangedEventArgs(this));
        }
    }

    /// <inheritdoc/>
    public override string Title => Texts.FilterSepia;

    /// <inheritdoc/>
    public override string Description => $"{Texts.Intensity}: {Intensity}";

    /// <summary>
    /// The serialization data for a sepia filter
    /// </summary>
    public struct ImageFilterData : IImageFilterData<SepiaImageFilter>
    {
        /// <summary>
        /// The intensity used in this filter
        /// </summary>
        public float Intensity { get; set; }

        /// <summary>
        /// Create this Data from a sepia filter
        /// </summary>
        public ImageFilterData(SepiaImageFilter filter)
        {
            Intensity = filter.Intensity;
        }

        /// <summary>
        /// Recreate a sepia filter instance from this data object
        /// </summary>
        public SepiaImageFilter GenerateFilter()
        {
            return new() { Intensity = Intensity };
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
