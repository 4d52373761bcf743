using Quaritro.Xamarin.PhotoEditor.ImageFilter.Drawers;
using Quaritro.Xamarin.PhotoEditor.ImageFilter.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Serialization.ImageFilters;

namespace Quaritro.Xamarin.PhotoEditor.ImageFilter
{
	/// <summary>
	/// Grayscale image filter.
	/// </summary>
	public class GrayscaleImageFilter : ImageFilter, IGrayscaleImageFilter
    {
		/// <summary>
        /// Title.
        /// </summary>
		public override string Title => "Grayscale";

		/// <summary>
        /// Gets the description.
        /// </summary>
        public override string Description => "No Parameters";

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
		
        public struct ImageFilterData : IImageFilterData<GrayscaleImageFilter>
        {
            public ImageFilterData(GrayscaleImageFilter filter)
            {

            }

            public GrayscaleImageFilter GenerateFilter()
            {
                return new GrayscaleImageFilter();
            }
        }
    }
}
