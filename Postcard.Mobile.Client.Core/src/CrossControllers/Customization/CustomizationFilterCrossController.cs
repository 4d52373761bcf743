/*
 * Builds the list of photo filters for the filter customization screen, draws a thumbnail for a
 * chosen filter and passes save and close taps to a delegate. InitializeFilter fills
 * ViewModel.Filters with named factories. DrawFilter looks one up by index, builds a new
 * transform, stores it in FilterTransform and asks DataSource for a thumbnail with it. OnSaveClick
 * later hands that stored transform to the delegate, so the filter drawn last is the one saved.
 * The view model calls back through ICustomizationFilterViewModelDelegate, and this controller
 * holds its own delegate only weakly.
 */
using Quaritro.Image.Transformations.Maui.Foundations.Transformations;
using Quaritro.Xamarin.PhotoEditor.ImageFilter;
using Quaritro.Xamarin.PhotoEditor.ImageFilter.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;
using Postcard.Mobile.Client.Core.Delegate.Customization;
using Postcard.Mobile.Client.Core.DataSource.Customization;
using Postcard.Mobile.Client.Core.Services;
using Postcard.Mobile.Client.Core.ViewModels.Customization;
using System;
using System.Drawing;
namespace Postcard.Mobile.Client.Core.CrossControllers.Customization
{
    /// <summary>
    /// Cross controller of the filter customization (common part of its ViewModel).
    /// </summary>
    public class CustomizationFilterCrossController : BaseCrossController<CustomizationFilterViewModel>, ICustomizationFilterViewModelDelegate
    {
        /// <summary>
        /// Held weakly so this controller does not keep its delegate alive. It stays null until
        /// Delegate is first set.
        /// </summary>
        private WeakReference<ICustomizationFilterCrossControllerDelegate> _weakDelegate;
        public CustomizationImagesDataSource DataSource { get; set; } = default!;
        /// <summary>
        /// Overwritten by every DrawFilter call. It is null before any draw and after the None
        /// entry is drawn, and OnSaveClick sends it as it stands.
        /// </summary>
        public ImageFilterTransform? FilterTransform { get; set; }
        public CustomizationFilterCrossController(IDispatcherHelper dispatcherHelper)
        {            
            DispatcherHelper = dispatcherHelper;
        }
        private IDispatcherHelper DispatcherHelper { get; }
        /// <summary>
        /// Returns null when no delegate was set, when null was set, or when the target has been
        /// collected. The calls below that use ! rely on a live delegate.
        /// </summary>
        public ICustomizationFilterCrossControllerDelegate? Delegate
        {
            get
            {
                ICustomizationFilterCrossControllerDelegate? d = null;
                _weakDelegate?.TryGetTarget(out d);
                return d;
            }
            set
            {
                _weakDelegate = new WeakReference<ICustomizationFilterCrossControllerDelegate>(value);
            }
        }
        public override CustomizationFilterViewModel ViewModel
        {
            get => base.ViewModel;
            // The previous view model is detached before the new one is attached. Assigning the
            // same instance changes nothing. Assigning null only detaches and leaves
            // base.ViewModel as it was.
            set
            {
                if (base.ViewModel == value)
                    return;
                if (!(base.ViewModel is null))
                    base.ViewModel.Delegate = null;
                if (value is null)
                    return;
                base.ViewModel = value;
                base.ViewModel.Delegate = this;
            }
        }
        public void InitializeFilter()
        {
            // Appends eleven entries after whatever Filters already holds. With an empty list,
            // index 0 is None and index 10 is Monochrome. Calling this twice appends a second set.
            ViewModel.Filters.AddRange(new[]
            {
                new TransformFactory(ViewModel.FilterNone, () => null!), // null here is a "natural" filter. We just need to show the image from the default data source.
                new TransformFactory(ViewModel.FilterGrayScale, () => new ImageFilterTransform(new GrayscaleImageFilter())),
                new TransformFactory(ViewModel.FilterSepia, () => new ImageFilterTransform(new SepiaImageFilter())),
                new TransformFactory(ViewModel.FilterWarm, () => new ImageFilterTransform(new WarmImageFilter())),
                new TransformFactory(ViewModel.FilterCold, () => new ImageFilterTransform(new ColdImageFilter())),
                new TransformFactory(ViewModel.FilterVintage, () => new ImageFilterTransform(new VintageImageFilter())),
                new TransformFactory(ViewModel.FilterPolaroid, () => new ImageFilterTransform(new PolaroidImageFilter())),
                new TransformFactory(ViewModel.FilterPastel, () => new ImageFilterTransform(new PastelImageFilter())),
                new TransformFactory(ViewModel.FilterEmboss, () => new ImageFilterTransform(new EmbossImageFilter())),
                new TransformFactory(ViewModel.FilterSharpen, () => new ImageFilterTransform(new SharpenImageFilter())),
                new TransformFactory(ViewModel.FilterMonochome, () => new ImageFilterTransform(new MonochromeImageFilter()))
            });
        }
        /// <summary>
        /// index must be within ViewModel.Filters. For the None entry the factory returns null and
        /// the cast passes the null through, so DrawFilter(0, size) draws with no transform and
        /// leaves FilterTransform null.
        /// </summary>
        public IBitmap? DrawFilter(int index, Size size)
        {
            // caching is incompatible with filters, we need to create them each time
            var transform = (ImageFilterTransform)ViewModel.Filters[index].Factory();
            FilterTransform = transform;
            IBitmap? bitmap = DataSource.CreateThumbnail(size, null, transform);
            return bitmap;
        }
        public void OnSaveClick()
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                Delegate!.SaveClick(FilterTransform!);
            });
        }
        public void OnCloseClick()
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                Delegate!.CloseClick();
            });
        }
        /// <summary>
        /// Pairs a display name with a function that builds a new transform on every call, which
        /// DrawFilter relies on instead of reusing instances.
        /// </summary>
        public class TransformFactory
        {
            public TransformFactory(string name, Func<IViewableTransform> factory)
            {
                Name = name;
                Factory = factory;
            }
            public string Name { get; }
            public Func<IViewableTransform> Factory { get; }
        }
    }
}
