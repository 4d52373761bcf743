/*
 * Builds the list of photo filters the filter screen offers, draws a thumbnail of the card image
 * through a chosen filter, and forwards save and close actions to a weakly held delegate.
 * InitializeFilter fills ViewModel.Filters once a view model is attached. DrawFilter then looks up
 * an entry by index, creates a fresh transform from it and remembers it in FilterTransform.
 * OnSaveClick later hands that remembered transform to the delegate, so save reports whichever
 * filter was drawn most recently. DataSource must be set before DrawFilter is called.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Quaritro.Image.Transformations.Maui.Foundations.Transformations;
using Quaritro.Xamarin.PhotoEditor.ImageFilter;
using Quaritro.Xamarin.PhotoEditor.ImageFilter.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Delegate.Customization;
using Postcard.Mobile.Client.Sydatia.Core.DataSource.Customization;
using Postcard.Mobile.Client.Sydatia.Core.Services;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Customization;

namespace Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Customization
{
    public class CustomizationFilterCrossController : BaseCrossController<CustomizationFilterViewModel>, ICustomizationFilterViewModelDelegate
    {
        #region Properties

        /// <summary>
        /// Held weakly so this controller does not keep its delegate alive; the Delegate property
        /// reads and replaces it.
        /// </summary>
        private WeakReference<ICustomizationFilterCrossControllerDelegate> _weakDelegate;

        /// <summary>
        /// Switching view models moves the delegate link: the old view model's Delegate is cleared
        /// and the new one points back at this controller. Assigning the same instance does
        /// nothing. Assigning null only clears the old link, and base.ViewModel keeps its previous
        /// value.
        /// </summary>
        public override CustomizationFilterViewModel ViewModel
        {
            get => base.ViewModel;
            set
            {
                if (base.ViewModel == value)
                {
                    return;
                }
                if (base.ViewModel is not null)
                {
                    base.ViewModel.Delegate = null;
                }

                if (value is null)
                {
                    return;
                }

                base.ViewModel = value;
                base.ViewModel.Delegate = this;
            }
        }

        public CustomizationImagesDataSource DataSource { get; set; }

        /// <summary>
        /// This is the last transform created by DrawFilter. It is null when the first entry was
        /// drawn, because that entry's factory returns null.
        /// </summary>
        public ImageFilterTransform FilterTransform { get; set; }

        private IDispatcherHelper DispatcherHelper { get; }
        #endregion

        #region Constructor
        public CustomizationFilterCrossController(IDispatcherHelper dispatcherHelper)
        {
            DispatcherHelper = dispatcherHelper;
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Each entry pairs a view model label with a factory. The first entry yields no transform,
        /// and each of the others wraps one image filter. Entries are appended, so calling this
        /// twice adds all eleven entries a second time.
        /// </summary>
        public void InitializeFilter()
        {
            ViewModel.Filters.AddRange(new TransformFactory[]
                                       {
                                           new TransformFactory(ViewModel.FilterNone, () => null),
                                           new TransformFactory(ViewModel.FilterGrayScale, () => new ImageFilterTransform((IImageFilter)new GrayscaleImageFilter())),
                                           new TransformFactory(ViewModel.FilterSepia, () => new ImageFilterTransform((IImageFilter)new SepiaImageFilter())),
                                           new TransformFactory(ViewModel.FilterWarm, () => new ImageFilterTransform((IImageFilter)new WarmImageFilter())),
                                           new TransformFactory(ViewModel.FilterCold, () => new ImageFilterTransform((IImageFilter)new ColdImageFilter())),
                                           new TransformFactory(ViewModel.FilterVintage, () => new ImageFilterTransform((IImageFilter)new VintageImageFilter())),
                                           new TransformFactory(ViewModel.FilterPolaroid, () => new ImageFilterTransform((IImageFilter)new PolaroidImageFilter())),
                                           new TransformFactory(ViewModel.FilterPastel, () => new ImageFilterTransform((IImageFilter)new PastelImageFilter())),
                                           new TransformFactory(ViewModel.FilterEmboss, () => new ImageFilterTransform((IImageFilter)new EmbossImageFilter())),
                                           new TransformFactory(ViewModel.FilterSharpen, () => new ImageFilterTransform((IImageFilter)new SharpenImageFilter())),
                                           new TransformFactory(ViewModel.FilterMonochome, () => new ImageFilterTransform((IImageFilter)new MonochromeImageFilter()))
                                       });
        }

        /// <summary>
        /// Example: index 2 picks the sepia entry, creates a new ImageFilterTransform around a
        /// SepiaImageFilter, stores it in FilterTransform and draws a thumbnail of the requested
        /// size with it. Index 0 stores null and draws with null. The index must lie within
        /// Filters.
        /// </summary>
        public IBitmap DrawFilter(int index, Size size)
        {
            var filterTransform = (ImageFilterTransform)ViewModel.Filters[index].Factory();
            this.FilterTransform = filterTransform;
            return this.DataSource.CreateThumbnail(size, null, filterTransform);
        }
        #endregion

        #region ICustomizationFilterViewModelDelegate implementation
        /// <summary>
        /// Holds a factory rather than a shared instance, so every call to Factory returns a new
        /// transform.
        /// </summary>
        public class TransformFactory
        {
            public string Name { get; }

            public Func<IViewableTransform> Factory { get; }

            public TransformFactory(string name, Func<IViewableTransform> factory)
            {
                this.Name = name;
                this.Factory = factory;
            }
        }

        /// <summary>
        /// Sends FilterTransform as it stands when the call is dispatched, and that value may be
        /// null.
        /// </summary>
        public void OnSaveClick()
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() => this.Delegate.SaveClick(this.FilterTransform));
        }

        public void OnCloseClick()
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() => this.Delegate.CloseClick());
        }

        /// <summary>
        /// Returns null when no delegate was set or when its target has been collected. Setting a
        /// value replaces the weak reference.
        /// </summary>
        public ICustomizationFilterCrossControllerDelegate Delegate
        {
            get
            {
                ICustomizationFilterCrossControllerDelegate h = null;
                this._weakDelegate?.TryGetTarget(out h);
                return h;
            }
            set => this._weakDelegate = new WeakReference<ICustomizationFilterCrossControllerDelegate>(value);
        }
        #endregion
    }
}
