using Quaritro.Xamarin.PhotoEditor.ImageFilter.Drawers;
using Quaritro.Xamarin.PhotoEditor.ImageFilter.Events;
using Quaritro.Xamarin.PhotoEditor.ImageFilter.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Localization;
using Quaritro.Xamarin.PhotoEditor.Serialization.ImageFilters;
using Microsoft.Maui.Graphics;

namespace Quaritro.Xamarin.PhotoEditor.ImageFilter;

/// <summary>
/// A pastel color drawer, lighting up your pictures
/// </summary>
public class PastelImageFilter : ImageFilter, IPastelImageFilter
{
    private Helpers.Percent _intensity = 0.3333f;

    /// <inheritdoc/>
    public override string Title => Texts.FilterPastel;

    /// <inheritdoc/>
    public override string Description => $"{Texts.Intensity} : {Intensity}";

    /// <summary>
    /// The serialization data for a pastel fitler
    /// </summary>
    public struct ImageFilterData : IImageFilterData<PastelImageFilter>
    {
        /// <summary>
        /// The intensity used in this filter
        /// </summary>
        public float Intensity { get; set; }

        /// <summary>
        /// Create this Data from a pastel filter
        /// </summary>
        public ImageFilterData(PastelImageFilter filter)
        {
            Intensity = filter.Intensity;
        }

        /// <summary>
        /// Recreate a pastel filter instance from this data object
        /// </summary>
        public PastelImageFilter GenerateFilter()
        {
            return new() { Intensity = Intensity };
        }
    }

    /// <inheritdoc/>
    public override IImageFilterData<IImageFilter> Data => new ImageFilterData(this);

    /// <summary>
    /// The intensity of this filter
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

    /// <inheritdoc/>
    public override IImageFilterDrawer GetDrawer(IImageFilterDrawerFactory drawerFactory)
    {
        return drawerFactory.GetDrawerForFilter(this);
    }
}
