using Quaritro.Xamarin.PhotoEditor.ImageFilter.Drawers;
using Quaritro.Xamarin.PhotoEditor.ImageFilter.Events;
using Quaritro.Xamarin.PhotoEditor.Serialization.ImageFilters;
using System;

namespace Quaritro.Xamarin.PhotoEditor.ImageFilter.Interfaces
{
    public interface IImageFilter
    {
        string Title { get; }

        string Description { get; }

        IImageFilterData<IImageFilter> Data { get; }

        IImageFilterDrawer GetDrawer(IImageFilterDrawerFactory drawerFactory);

        event EventHandler<ImageFilterChangedEventArgs> Changed;
    }
}
