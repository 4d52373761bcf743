using System;
using Quaritro.Xamarin.PhotoEditor.Serialization;
using Quaritro.Image.Transformations.Maui.Foundations.Transformations;
using Quaritro.Xamarin.PhotoEditor.ImageFilter.Interfaces;
using Quaritro.Xamarin.PhotoEditor.ImageFilter.Events;
using Quaritro.Xamarin.PhotoEditor.ImageFilter.Drawers;
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Serialization.ImageFilters;
using Quaritro.Xamarin.PhotoEditor.Transforms.Events;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawer;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;

namespace Quaritro.Xamarin.PhotoEditor.Transforms.Viewable
{
    /// <summary>
    /// Image filter transform.
    /// </summary>
    public class ImageFilterTransform : ViewableTransform
    {
        IImageFilter _filter;

        /// <summary>
        /// Gets or sets the filter.
        /// </summary>
        /// <value>The filter.</value>
        public IImageFilter Filter
        {
            get => _filter;
            set
            {
                if (_filter == value)
                {
                    return;
                }

                if (_filter != null)
                {
                    _filter.Changed -= FilterOnChanged;
                }

                _filter = value;

                if (_filter != null)
                {
                    _filter.Changed += FilterOnChanged;
                }

                OnChanged(new TransformChangedEventArgs(this));
            }
        }

        void FilterOnChanged(object sender, ImageFilterChangedEventArgs imageFilterChangedEventArgs)
        {
            OnChanged(new TransformChangedEventArgs(this));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageFilterTransform"/> class.
        /// </summary>
        /// <param name="filter">Filter.</param>
        public ImageFilterTransform(IImageFilter filter)
        {
            Filter = filter;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageFilterTransform"/> class.
        /// </summary>
        /// <param name="transform">Transform.</param>
        protected ImageFilterTransform(ImageFilterTransform transform) : base(transform)
        {
            Filter = transform.Filter;
        }

        /// <summary>
        /// The data.
        /// </summary>
        public override ITransformData<IImageTransform> Data => new TransfromData(this);

        /// <summary>
        /// The title.
        /// </summary>
        public override string Title => Filter?.Title ?? "Image Filter";

        /// <summary>
        /// The description.
        /// </summary>
        public override string Description => String.Format("Filter : {0}", Filter);

        /// <summary>
        /// Clone this instance.
        /// </summary>
        public override object Clone()
        {
            return new ImageFilterTransform(this);
        }

        /// <summary>
        /// The drawer.
        /// </summary>
        protected override IViewableTransformDrawer GetDrawer(IViewableTransformDrawerFactory drawerFactory)
        {
            return drawerFactory.GetTransformDrawer(this);
        }

        /// <summary>
        /// Performs a transform on image.
        /// </summary>
        /// <param name="image">Image.</param>
        /// <param name="editor">Editor.</param>
        public override IBitmap PerformTransformOnImage(IBitmap image, IPhotoEditor editor)
        {
            return ((IImageFilterTransformDrawer)GetDrawer(editor.DrawersFactory)).DrawerFactory.GetDrawerForFilter(Filter).PerformTransformOnImage(Filter, image, editor);
        }

        /// <summary>
        /// Data of <see cref="ImageFilterTransform"/>
        /// </summary>
        public struct TransfromData : ITransformData<ImageFilterTransform>
        {
            /// <summary>
            /// Filter.
            /// </summary>
            public IImageFilterData<IImageFilter> FilterData { get; set; }

            /// <summary>
            /// Constructor to generate data from <see cref="ImageFilterTransform"/>
            /// </summary>
            public TransfromData(ImageFilterTransform transform)
            {
                FilterData = transform.Filter.Data;
            }

            /// <summary>
            /// Generate <see cref="ImageFilterTransform"/> from data.
            /// </summary>
            public ImageFilterTransform GenerateTransform()
            {
                return new ImageFilterTransform(FilterData.GenerateFilter());
            }
        }
    }

}
