using Quaritro.Xamarin.PhotoEditor.ImageFilter.Drawers;
using Quaritro.Xamarin.PhotoEditor.ImageFilter.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Serialization;
using Quaritro.Xamarin.PhotoEditor.Serialization.ImageFilters;

namespace Quaritro.Xamarin.PhotoEditor.ImageFilter
{
	/// <summary>
	/// ColorInvert image filter.
	/// </summary>
	public class ColorInvertImageFilter : ImageFilter, IColorInvertImageFilter
    {
		/// <summary>
        /// Title.
        /// </summary>
		public override string Title => "ColorInvert";

		/// <summary>
        /// Gets the description.
        /// </summary>
        public override string Description => "No parameters";

		/// <summary>
        /// Gets the data.
        /// </summary>
        public override IImageFilterData<IImageFilter> Data => new ImageFilterData(this);
		
		/// <summary>
		/// Gets the drawer.
		/// </summary>
		/// <returns>The drawer.</returns>
		/// <param name="drawerFactory"></param>
		public override IImageFilterDrawer GetDrawer(IImageFilterDrawerFactory drawerFactory)
		{
			return drawerFactory.GetDrawerForFilter(this);
		}
		
        public struct ImageFilterData : IImageFilterData<ColorInvertImageFilter>
        {
            public ImageFilterData(ColorInvertImageFilter filter)
            {

            }

            public ColorInvertImageFilter GenerateFilter()
            {
                return new ColorInvertImageFilter();
            }
        }
    }
}
