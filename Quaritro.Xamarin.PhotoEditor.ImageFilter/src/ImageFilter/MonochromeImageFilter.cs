using Quaritro.Xamarin.PhotoEditor.ImageFilter.Drawers;
using Quaritro.Xamarin.PhotoEditor.ImageFilter.Events;
using Quaritro.Xamarin.PhotoEditor.ImageFilter.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Localization;
using Quaritro.Xamarin.PhotoEditor.Serialization.ImageFilters;
using Microsoft.Maui.Graphics;

namespace Quaritro.Xamarin.PhotoEditor.ImageFilter;

/// <summary>
/// A monochrome filter, very similar to a sepia filter.
/// </summary>
public class MonochromeImageFilter : ImageFilter, IMonochromeImageFilter
{
    private Helpers.Percent _intensity = 1f;

    /// <summary>
    /// The intensity of the monochrome filter
    /// </summary>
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

    private float[] _color = [.6f, .45f, .3f, 1];
    /// <inheritdoc/>
    public float[] Color
    {
        get => _color;
        set
        {
            if (_color.SequenceEqual(value))
                return;
            _color = value;
            OnChanged(new ImageFilterChangedEventArgs(this));
        }
    }

    /// <inheritdoc/>
    public override string Title => Texts.FilterMonochrome;

    /// <inheritdoc/>
    public override string Description => $"{Texts.Intensity}: {Intensity}";

    /// <summary>
    /// The serialization data for a monochrome filter
    /// </summary>
    public struct ImageFilterData : IImageFilterData<MonochromeImageFilter>
    {
        /// <summary>
        /// The intensity used in this filter
        /// </summary>
        public float Intensity { get; set; }

        /// <summary>
        /// Create this Data from a monochrome filter
        /// </summary>
        public ImageFilterData(MonochromeImageFilter filter)
        {
            Intensity = filter.Intensity;
        }

        /// <summary>
        /// Recreate a monochrome filter instance from this data object
        /// </summary>
        public MonochromeImageFilter GenerateFilter()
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
