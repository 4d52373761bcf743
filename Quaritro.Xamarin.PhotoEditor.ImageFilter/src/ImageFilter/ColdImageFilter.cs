using Quaritro.Xamarin.PhotoEditor.Helpers;
using Quaritro.Xamarin.PhotoEditor.ImageFilter.Drawers;
using Quaritro.Xamarin.PhotoEditor.ImageFilter.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Serialization;
using Quaritro.Xamarin.PhotoEditor.Serialization.ImageFilters;
using JetBrains.Annotations;

namespace Quaritro.Xamarin.PhotoEditor.ImageFilter
{
    /// <summary>
    /// Cold image filter.
    /// </summary>
    public class ColdImageFilter : ImageFilter, IColdImageFilter
    {
        /// <summary>
        /// Title.
        /// </summary>
        public override string Title => "Cold";

        /// <summary>
        /// Gets the description.
        /// </summary>
        public override string Description => "No Parameters";

        /// <summary>
        /// Gets the data.
        /// </summary>
        public override IImageFilterData<IImageFilter> Data => new ImageFilterData(this);
        /// <summary>
        /// Gets or sets the Intensity.
        /// </summary>
        /// <value>The intensity.</value>
        public Percent Intensity { get; set; } = (Percent)0f;

        /// <summary>
        /// Gets the drawer.
        /// </summary>
        /// <returns>The drawer.</returns>
        /// <param name="drawerFactory"></param>
        public override IImageFilterDrawer GetDrawer(IImageFilterDrawerFactory drawerFactory)
        {
            return drawerFactory.GetDrawerForFilter(this);
        }
        public struct ImageFilterData : IImageFilterData<ColdImageFilter>
        {
            public ImageFilterData(ColdImageFilter filter)
            {
              
            }

            public ColdImageFilter GenerateFilter()
            {
                return new ColdImageFilter();
            }
        }
    }
}
