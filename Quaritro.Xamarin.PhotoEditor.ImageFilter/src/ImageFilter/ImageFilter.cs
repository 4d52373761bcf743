/*
 * Base for concrete filters: subclasses supply title, description and data, while the base passes
 * itself to a factory to get its drawer and raises Changed through OnChanged.
 */
using Quaritro.Xamarin.PhotoEditor.ImageFilter.Drawers;
using Quaritro.Xamarin.PhotoEditor.ImageFilter.Interfaces;
using Quaritro.Xamarin.PhotoEditor.ImageFilter.Events;
using Quaritro.Xamarin.PhotoEditor.Serialization.ImageFilters;

namespace Quaritro.Xamarin.PhotoEditor.ImageFilter;

public abstract class ImageFilter : IImageFilter
{
    public abstract string Title { get; }

    public abstract string Description { get; }

    public abstract IImageFilterData<IImageFilter> Data { get; }

    public event EventHandler<ImageFilterChangedEventArgs> Changed;

    public override string ToString () { return Title; }

    public virtual IImageFilterDrawer GetDrawer (IImageFilterDrawerFactory drawerFactory)
    {
        return drawerFactory.GetDrawerForFilter (this);
    }

    protected virtual void OnChanged (ImageFilterChangedEventArgs e)
    {
        // The null-conditional call skips raising when no handler is attached, so subclasses can
        // call OnChanged without checking for subscribers.
        Changed?.Invoke (this, e);
    }
}
