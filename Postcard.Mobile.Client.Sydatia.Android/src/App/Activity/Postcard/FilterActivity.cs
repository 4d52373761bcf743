/*
 * Lets the user choose an image filter for a postcard image and hands the choice back to the
 * activity that launched it. The launching intent supplies an aspect ratio, serialized transforms
 * and an image URI. The filter transform among them becomes the controller's current filter, and
 * the list goes to a data source. Once the preview has been laid out, the remaining transforms are
 * reapplied to build the preview and the thumbnail for the horizontal filter list. Clicking a list
 * item asks the controller to draw that filter into the preview. The controller calls SaveClick
 * through its delegate to put the serialized filter into the activity result.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using Quaritro.Image.Transformations.Maui.Platforms.Android.Foundations.Work;
using Quaritro.Xamarin.PhotoEditor;
using Quaritro.Xamarin.PhotoEditor.Exceptions;
using Quaritro.Xamarin.PhotoEditor.Image;
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using Quaritro.Xamarin.PhotoEditor.ImageFilter.Drawers;
using Quaritro.Xamarin.PhotoEditor.Transforms;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Activity;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.List;
using Postcard.Mobile.Client.Sydatia.Android.App.Extension;
using Postcard.Mobile.Client.Sydatia.Android.App.Utils;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Customization;
using Postcard.Mobile.Client.Sydatia.Core.DataSource.Customization;
using Postcard.Mobile.Client.Sydatia.Core.Delegate.Customization;
using Postcard.Mobile.Client.Sydatia.Core.Extensions;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Customization;
using Postcard.Mobile.Client.Sydatia.Core.Serialization;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Customization;
using ReactiveUI;
using Size = System.Drawing.Size;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard
{
    [global::Android.App.Activity(
        Theme = "@style/MobilePostcard.Theme.Light.NoActionBar",
        ScreenOrientation = ScreenOrientation.Portrait
    )]
    public class FilterActivity :
        ToolbarActivity<CustomizationFilterViewModel, CustomizationLocalizedModel, CustomizationFilterCrossController>,
        IFilterAdapter<FilterActivity>, ICustomizationFilterCrossControllerDelegate,
        ICustomizationImagesDataSourceDelegate
    {
        public ImageView PreviewImageView { get; set; }
        private ConstraintLayout ConstraintLayout { get; set; }
        public RecyclerView RecyclerView { get; set; }

        /// <summary>
        /// Built in the layout callback from the non-filter transforms, resized to the preview's
        /// measured size; every adapter row starts from it, and OnDestroy recycles it.
        /// </summary>
        private Bitmap _thumbnail;

        /// <summary>
        /// Lazy, so the serializer is created only when first needed for deserializing in InitView
        /// or serializing in SaveClick.
        /// </summary>
        private readonly Lazy<JsonTransformSerializer> _transformSerializer = new Lazy<JsonTransformSerializer>();

        private JsonTransformSerializer TransformSerializer => _transformSerializer.Value;

        private FilterAdapter _filterAdapter;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Controller.InitializeFilter();

            // The controller is wired before InitView, because InitView sets its filter and data
            // source and the layout callback calls back into that data source.
            Controller.Delegate = this;
            Controller.ViewModel = ViewModel;

            InitView();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.edit_toolbar_menu, menu);
            menu.FindItem(Resource.Id.action_ok).SetTitle(L.mp_general_ok);
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.action_ok)
            {
                // ReactiveUI's Execute returns an observable that does nothing until it is
                // subscribed.
                ViewModel.SaveCommand.Execute().Subscribe();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        protected override void OnDestroy()
        {
            // Recycle frees the bitmap's native pixel memory, and Dispose releases the managed
            // wrapper; nulling the field prevents later use.
            if (_thumbnail != null)
            {
                _thumbnail.Recycle();
                _thumbnail.Dispose();
                _thumbnail = null;
            }

            // The drawable wraps the bitmap set by the layout callback or by FilterItemClicked; it
            // is disposed and detached before the view itself is disposed.
            if (PreviewImageView.Drawable != null)
            {
                PreviewImageView.Drawable.Dispose();
                PreviewImageView.SetImageBitmap(null);
                PreviewImageView.Dispose();
            }

            base.OnDestroy();
        }

        private void InitView()
        {
            SetContentView(Resource.Layout.activity_filter);

            PreviewImageView = FindViewById<ImageView>(Resource.Id.ExpandedImage);
            ConstraintLayout = FindViewById<ConstraintLayout>(Resource.Id.imagecontainer);
            RecyclerView = FindViewById<RecyclerView>(Resource.Id.filterRecyclerView);

            SupportActionBar.Title = LocalizeModel.FilterTitle;

            // Missing extras default to 0; the values only form a ratio string, so 1200 and 800
            // give "1200:800" and the preview keeps a 3:2 shape inside its container.
            var width = Intent.GetIntExtra(ExtraKeys.Width, 0);
            var height = Intent.GetIntExtra(ExtraKeys.Height, 0);
            var transformJson = Intent.GetStringExtra(ExtraKeys.Transforms);
            var imageSource = Intent.GetNotNullOrEmptyStringExtra(ExtraKeys.Imagesource);

            var constraintSet = new ConstraintSet();
            constraintSet.Clone(ConstraintLayout);
            constraintSet.SetDimensionRatio(Resource.Id.ExpandedImage, $"{width}:{height}");
            constraintSet.ApplyTo(ConstraintLayout);

            // Only transforms implementing IViewableTransform are kept; the first
            // ImageFilterTransform, or null if there is none, becomes the controller's current
            // filter.
            var listTransfromSerialized = TransformSerializer.Deserialize(transformJson)
                .OfType<IViewableTransform>()
                .ToList();

            Controller.FilterTransform = listTransfromSerialized
                .OfType<ImageFilterTransform>()
                .FirstOrDefault();

            Controller.DataSource = new CustomizationImagesDataSource
            {
                CustomizationImagesDataSourceType = CustomizationImagesDataSourceType.Filter,
                Transforms = listTransfromSerialized,
                Delegate = this
            };

            RecyclerView.HasFixedSize = true;
            RecyclerView.SetLayoutManager(new LinearLayoutManager(this)
            {
                Orientation = LinearLayoutManager.Horizontal
            });

            // Measured sizes are only known after layout, so the preview, the thumbnail and the
            // adapter are built inside this callback.
            PreviewImageView.DoOnGlobalLayout(() =>
            {
                var listTransform = listTransfromSerialized;
                // listTransform is the same list object as listTransfromSerialized, so filter
                // transforms are removed from that list itself rather than from a copy.
                listTransform.RemoveAll(t => t is ImageFilterTransform);


                var photoEditor = new PhotoEditor(listTransform);

                var width = PreviewImageView.MeasuredWidth;
                var height = PreviewImageView.MeasuredHeight;

                // We need a thumbnail, let's put the original to resize transform. This will ensure no original was processed and
                //  the preview on the result after filter will be exact same as the image before filtering.
                photoEditor.InsertTransformAt(new ResizeTransform(width, height, ScaleMode.AspectFitOrSmaller), 1);
                // Reapplies the non-filter edits to the original image at preview size, so each
                // list row shows the image as it looks before filtering.
                _thumbnail = photoEditor.ApplyTransformsOnImage(new UriImageSource(global::Android.Net.Uri.Parse(imageSource)))
                    .ToNative();

                // The adapter is configured only after _thumbnail exists, because FilterAdapter
                // captures the bitmap in its constructor.
                PreviewImageView.SetImageBitmap(Controller.DataSource.CreateThumbnail(new Size(width, height), typeof(ImageFilterTransform),
                    null).ToNative());
                ConfigureRecyclerViewAdapter();

            }, true);
        }

        private void ConfigureRecyclerViewAdapter()
        {
            // Fails fast when there are no filters, since the list could offer no choice.
            if (ViewModel.Filters.IsEmpty())
            {
                throw new Java.Lang.IllegalStateException("The list of filters is empty and should not be.");
            }

            // Creates the adapter only once, so a repeated layout callback leaves the existing
            // adapter and its click handler in place.
            if (_filterAdapter == null)
            {
                _filterAdapter = new FilterAdapter(_thumbnail) { Delegate = this };
                RecyclerView.SetAdapter(_filterAdapter);
                _filterAdapter.ItemClicked += (sender, args) =>
                    FilterItemClicked(sender, args);

                _filterAdapter.Items = ViewModel.Filters;
            }
        }

        private void FilterItemClicked(object sender, ItemClickEventArgs args)
        {
            var position = args.GetPosition(RecyclerView);

            // Uses the preview's current laid-out size, so the filtered image is drawn at the size
            // it is shown.
            var size = new Size(PreviewImageView.Width, PreviewImageView.Height);

            PreviewImageView.SetImageBitmap(Controller.DrawFilter(position, size).ToNative());
        }

        #region IFilterAdapter Implementation

        public FilterActivity GetActivity() => this;

        /// <summary>
        /// Returns a new, empty editor on each call.
        /// </summary>
        public IPhotoEditor GetPhotoEditor() => new PhotoEditor();

        #endregion

        #region ICustomizationFilterCrossControllerDelegate Implementation

        /// <summary>
        /// A null filter still finishes with Result.Ok, but the intent carries no "filter" extra.
        /// </summary>
        public void SaveClick(ImageFilterTransform transforms)
        {
            var intent = new Intent();

            if (transforms != null)
            {
                // Wraps the single filter in a list, the same serialized shape as the transforms
                // extra read in InitView.
                var serializedContent = TransformSerializer.Serialize(new List<IImageTransform>() { transforms });
                intent.PutExtra("filter", serializedContent);
            }

            // RunOnUiThread lets this callback be invoked from any thread while setting the result
            // and finishing happen on the UI thread.
            RunOnUiThread(() =>
            {
                SetResult(Result.Ok, intent);
                SupportFinishAfterTransition();
            });
        }

        public void CloseClick()
        {
            throw new InvalidOperationException("Android doesn't normally have a Close button");
        }

        #endregion

        #region ICustomizationImagesDataSourceDelegate Implementation

        /// <summary>
        /// Ignores size and type and always returns the original image URI from the launching
        /// intent.
        /// </summary>
        public IImageSource GetDrawerImageSource(Size size, CustomizationImagesDataSourceType type) =>
            new UriImageSource(global::Android.Net.Uri.Parse(Intent.GetStringExtra(ExtraKeys.Imagesource)));

        #endregion

        /// <summary>
        /// Names of the intent extras InitView reads; the launching code must use these keys.
        /// </summary>
        public static class ExtraKeys
        {
            public const string Width = "width";
            public const string Height = "height";
            public const string Transforms = "transforms";
            public const string Imagesource = "imagesource";
        }
    }
}
