using Quaritro.Xamarin.PhotoEditor.ImageFilter.Drawers;
using Quaritro.Xamarin.PhotoEditor.ImageFilter.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Serialization.ImageFilters;

namespace Quaritro.Xamarin.PhotoEditor.ImageFilter
{
	/// <summary>
	/// Emboss image filter.
	/// </summary>
	public class EmbossImageFilter : ImageFilter, IEmbossImageFilter
    {
		/// <summary>
        /// Title.
        /// </summary>
		public override string Title => "Emboss";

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
		
        public struct ImageFilterData : IImageFilterData<EmbossImageFilter>
        {
            public ImageFilterData(EmbossImageFilter filter)
            {

            }

            public EmbossImageFilter GenerateFilter()
            {
                return new EmbossImageFilter();
            }
        }
    }
}
