/*
 * Declares what every filter exposes: its display title and description, a change event, its
 * settings data, and a way to get its drawer from a supplied factory.
 */
using Quaritro.Xamarin.PhotoEditor.ImageFilter.Drawers;
using Quaritro.Xamarin.PhotoEditor.ImageFilter.Events;
using Quaritro.Xamarin.PhotoEditor.Serialization.ImageFilters;

namespace Quaritro.Xamarin.PhotoEditor.ImageFilter.Interfaces;

public interface IImageFilter
{
    string Title { get; }

    string Description { get; }

    event EventHandler<ImageFilterChangedEventArgs> Changed;

    IImageFilterData<IImageFilter> Data { get; }

    IImageFilterDrawer GetDrawer(IImageFilterDrawerFactory drawerFactory);
}
