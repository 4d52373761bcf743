/*
 * Serialized filter data that rebuilds its filter object. Covariance lets specific data types be
 * used as IImageFilterData<IImageFilter>.
 */
using Quaritro.Xamarin.PhotoEditor.ImageFilter.Interfaces;

namespace Quaritro.Xamarin.PhotoEditor.Serialization.ImageFilters
{
    public interface IImageFilterData<out TImageFilter>
        where TImageFilter : IImageFilter
    {
        TImageFilter GenerateFilter();
    }
}
