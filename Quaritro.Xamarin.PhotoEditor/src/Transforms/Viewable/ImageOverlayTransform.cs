/*
 * Places a separately edited image into a normalized rectangle of a host image, both when
 * rendering and inside a live editor view. Rendering copies Transforms, inserts a resize to the
 * target pixel size, runs the list on ImageSource through a new editor instance and draws the
 * result at that spot. In a view, the drawer supplies an embedded editor view. Apply subscribes to
 * its image-source, push, pop and change events, so this transform's ImageSource and Transforms
 * follow it and raise OnChanged. The SavedData returned by apply wraps the base's saved data
 * together with those handlers, and the later view methods unwrap it to give the base its own data
 * back.
 */
using Quaritro.Image.Transformations.Maui;
using Quaritro.Image.Transformations.Maui.Foundations.Transformations;
using Quaritro.Xamarin.PhotoEditor.Events;
using Quaritro.Xamarin.PhotoEditor.Helpers;
using Quaritro.Xamarin.PhotoEditor.Image;
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Serialization;
using Quaritro.Xamarin.PhotoEditor.Transforms.Events;
using Quaritro.Xamarin.PhotoEditor.Transforms.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Context;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;
using System.Drawing;
using System.Numerics;

namespace Quaritro.Xamarin.PhotoEditor.Transforms.Viewable
{
    public partial class ImageOverlayTransform : ViewableTransform<IImageOverlayTransformDrawer>, IRecursiveEditorViewViewableTransform, ICompoundTransform
    {

        #region Constructor

        /// <summary>
        /// Main constructor; the other constructors chain into it. A null transforms sequence
        /// becomes an empty array, so Transforms is not null after construction. imageSource may
        /// stay null, in which case rendering returns the input bitmap unchanged.
        /// </summary>
        public ImageOverlayTransform(IImageSource imageSource, RectangleF normalizedRect, IEnumerable<IViewableTransform> transforms)
        {
            ImageSource = imageSource;
            NormalizedRect = normalizedRect;
            Transforms = transforms ?? Array.Empty<IViewableTransform>();
        }

        public ImageOverlayTransform(IImageSource imageSource, RectangleF normalizedRect, params IViewableTransform[] transforms)
            : this(imageSource, normalizedRect, transforms.AsEnumerable())
        {
        }

        /// <summary>
        /// Casting null to the array type selects the params overload. AsEnumerable passes the null
        /// through, and the main constructor replaces it with an empty array.
        /// </summary>
        public ImageOverlayTransform(IImageSource imageSource, RectangleF normalizedRect)
            : this(imageSource, normalizedRect, null as IViewableTransform[])
        {
        }

        public ImageOverlayTransform(RectangleF normalizedRect, IEnumerable<IViewableTransform> transforms)
            : this(null, normalizedRect, transforms)
        {
        }

        protected ImageOverlayTransform(RectangleF normalizedPosition)
            : this(null, normalizedPosition)
        {
        }

        #endregion

        #region TransformData Struct

        /// <summary>
        /// Serializable snapshot holding the image source, the rectangle and one data record per
        /// sub-transform, taken from each sub-transform's Data.
        /// </summary>
        public struct TransformData : ITransformData<ImageOverlayTransform>
        {
            public IImageSource? ImageSource { get; set; }

            public RectangleF NormalizedRectangleF { get; set; }

            public List<ITransformData<IImageTransform>>? OverlayTransformDatas { get; set; }

            public TransformData(ImageOverlayTransform transform)
            {
                ImageSource = transform.ImageSource;
                NormalizedRectangleF = transform.NormalizedRect;
                OverlayTransformDatas = transform.Transforms.Select(t => t.Data).ToList();
            }

            public ImageOverlayTransform GenerateTransform()
            {
                // OverlayTransformDatas must be set. The query is stored unevaluated by the
                // constructor, so each enumeration of the new Transforms generates fresh
                // sub-transform objects, and OfType keeps only the viewable ones.
                IEnumerable<IImageTransform> transforms = OverlayTransformDatas!.Select(d => d.GenerateTransform());
                return new(ImageSource, NormalizedRectangleF, transforms.OfType<IViewableTransform>());
            }
        }

        #endregion

        #region Private Classes and Structs

        /// <summary>
        /// Per-view state returned by ApplyOnPhotoEditorView: the base's own saved data plus the
        /// exact delegate instances that were subscribed, kept so that DisapplyPhotoEditorView can
        /// remove those same delegates.
        /// </summary>
        private class SavedData
        {
            public Object? ParentSavedData { get; set; }

            public EventHandler<TransformChangedEventArgs>? TransformChangedHandler { get; set; }

            public EventHandler<ImageSourceChangedEventArgs>? ImageSourceChangedHandler { get; set; }

            public EventHandler<TransformPushedEventArgs>? TransformPushedHandler { get; set; }

            public EventHandler<TransformPoppedEventArgs>? TransformPoppedHandler { get; set; }
        }

        #endregion

        #region IViewableTransform Implementation

        public override ITransformData<IImageTransform> Data => new TransformData(this);

        public override object? ApplyOnPhotoEditorView(ApplyViewableTransformContext context)
        {
            // The base apply runs first. Its result locates the embedded editor view through the
            // drawer and is later handed back to the base unchanged.
            Object? parentSavedData = base.ApplyOnPhotoEditorView(context);
            IPhotoEditorView embbededPhotoEditorView = GetEmbbededPhotoEditorView(context.PhotoEditorView.DrawerFactory(), parentSavedData);

            // Each handler copies the embedded view's new state into this transform and then
            // raises OnChanged with the inner args wrapped, so listeners on the host see edits
            // made inside the overlay.
            EventHandler<ImageSourceChangedEventArgs> imageSourceChangedHandler = (sender, args) =>
            {
                ImageSource = args.NewImageSource;
                OnChanged(new ImageOverlayTransformChangeEventArgs(this, args));
            };

            EventHandler<TransformChangedEventArgs> transformChangedHandler = (sender, args) =>
            {
                Transforms = embbededPhotoEditorView.Transforms;
                OnChanged(new ImageOverlayTransformChangeEventArgs(this, args));
            };

            EventHandler<TransformPushedEventArgs> transformPushedHandler = (sender, args) =>
            {
                Transforms = embbededPhotoEditorView.Transforms;
                OnChanged(new ImageOverlayTransformChangeEventArgs(this, args));
            };

            EventHandler<TransformPoppedEventArgs> transformPoppedHandler = (sender, args) =>
            {
                Transforms = embbededPhotoEditorView.Transforms;
                OnChanged(new ImageOverlayTransformChangeEventArgs(this, args));
            };

            embbededPhotoEditorView.ImageSourceChanged += imageSourceChangedHandler;

            embbededPhotoEditorView.TransformChanged += transformChangedHandler;
            embbededPhotoEditorView.TransformPushed += transformPushedHandler;
            embbededPhotoEditorView.TransformPopped += transformPoppedHandler;

            // The base data is wrapped rather than returned directly, so the other view methods
            // can recover both the base data and the handlers. Those methods must unwrap
            // ParentSavedData before calling the base.
            return new SavedData
            {
                ParentSavedData = parentSavedData,
                ImageSourceChangedHandler = imageSourceChangedHandler,
                TransformChangedHandler = transformChangedHandler,
                TransformPushedHandler = transformPushedHandler,
                TransformPoppedHandler = transformPoppedHandler,
            };
        }

        public override void DisapplyPhotoEditorView(DisapplyViewableTransformContext context)
        {
            // The base expects the saved data it produced itself, so a new context carries
            // ParentSavedData in place of the wrapper.
            DisapplyViewableTransformContext @new = new()
            {
                PhotoEditorView = context.PhotoEditorView,
                SavedData = context.SavedDataAs<SavedData>().ParentSavedData,
                Transform = context.Transform,
            };

            // The embedded view is resolved the same way as in apply. The -= lines below detach
            // the handlers only because they are the same delegate instances that apply added.
            IPhotoEditorView embbededPhotoEditorView = GetEmbbededPhotoEditorView(context.PhotoEditorView.DrawerFactory(), @new.SavedData);
            SavedData savedData = context.SavedDataAs<SavedData>();

            embbededPhotoEditorView.ImageSourceChanged -= savedData.ImageSourceChangedHandler;

            embbededPhotoEditorView.TransformChanged -= savedData.TransformChangedHandler;
            embbededPhotoEditorView.TransformPushed -= savedData.TransformPushedHandler;
            embbededPhotoEditorView.TransformPopped -= savedData.TransformPoppedHandler;

            // The handlers are detached before the base disapply runs, which reverses the order
            // used in apply.
            base.DisapplyPhotoEditorView(@new);
        }

        /// <summary>
        /// Starting and stopping editing only unwrap SavedData so that the base receives its own
        /// saved data. No embedded-view work happens in either method.
        /// </summary>
        public override object? StartEditingPhotoEditorView(StartEditingViewableTransformContext context)
        {
            StartEditingViewableTransformContext @new = new()
            {
                PhotoEditorView = context.PhotoEditorView,
                SavedData = context.SavedDataAs<SavedData>().ParentSavedData,
                Transform = context.Transform,
            };

            return base.StartEditingPhotoEditorView(@new);
        }

        public override void StopEditingPhotoEditorView(StopEditingViewableTransformContext context)
        {
            StopEditingViewableTransformContext @new = new()
            {
                PhotoEditorView = context.PhotoEditorView,
                SavedData = context.SavedDataAs<SavedData>().ParentSavedData,
                Transform = context.Transform,
            };
            base.StopEditingPhotoEditorView(@new);
        }

        protected override IImageOverlayTransformDrawer GetDrawer(IViewableTransformDrawerFactory drawerFactory)
            => (IImageOverlayTransformDrawer)drawerFactory.GetTransformDrawer(this);

        #endregion

        #region ICloneable Implementation

        public override object Clone()
            => new ImageOverlayTransform(this);

        #endregion

        #region IImageTransform Implementation

        /// <summary>
        /// Draws the overlay into image and returns the resulting bitmap.
        /// </summary>
        public override IBitmap PerformTransformOnImage(IBitmap image, IPhotoEditor photoEditor)
        {
            int originalWidth = image.Width;
            int originalHeight = image.Height;

            // Scaling by the bitmap size turns the normalized rect into pixels. On an 800×600
            // image, (0.25, 0.5, 0.5, 0.25) becomes (200, 300, 400, 150), which is then rounded to
            // whole pixels.
            Matrix3x2 matrix = Matrix3x2.CreateScale(originalWidth, originalHeight);

            Rectangle desiredRect = Rectangle.Round(RectangleFHelpers.Transform(NormalizedRect, matrix));

            // Draw image
            IImageSource? imageSource = ImageSource;
            if (imageSource is null)
                return image;

            // A copy, so inserting the resize step leaves Transforms itself unchanged.
            List<IImageTransform> imagePerformedTransforms = new(Transforms);

            int cropRotateIndex = imagePerformedTransforms.FindIndex(t => t is CropRotateTransform);

            // The resize goes right after the first CropRotateTransform, or first in the list when
            // there is none. For example, [CropRotate, Rotate] becomes [CropRotate, Resize,
            // Rotate], so the cropped region rather than the whole source is stretched to the slot
            // size.
            int resizeIndex = cropRotateIndex is -1 ? 0 : cropRotateIndex + 1;

            imagePerformedTransforms.Insert(resizeIndex, new ResizeTransform(desiredRect.Size, ScaleMode.ScaleToFill));

            // A new editor instance built from the list applies it to the source image.
            IBitmap imageToPaint = photoEditor
                .GetNewInstance(imagePerformedTransforms)
                .ApplyTransformsOnImage(imageSource);

            IBitmap resultImage = new ImageOverlayTransformation
            {
                ImageToDraw = imageToPaint,
                Position = desiredRect,
            }.Transform(image);

            // The intermediate bitmap is released once it has been drawn, so only the result
            // leaves this method.
            photoEditor.DisposeBitmap(imageToPaint);

            return resultImage;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Unwraps the saved data produced by ApplyOnPhotoEditorView. A saved-data object of any
        /// other type fails the cast.
        /// </summary>
        public IPhotoEditorView GetPhotoEditorView(IViewableTransformDrawerFactory drawerFactory, Object? savedDataObject)
        {
            SavedData savedData = (SavedData)savedDataObject!;
            return GetEmbbededPhotoEditorView(drawerFactory, savedData.ParentSavedData);
        }

        private IPhotoEditorView GetEmbbededPhotoEditorView(IViewableTransformDrawerFactory drawerFactory, Object? drawerSavedData)
            => GetDrawer(drawerFactory).GetEmbbededPhotoEditorView(drawerSavedData);

        /// <summary>
        /// Reads this transform's saved data from the parent view, then resolves the embedded view
        /// from it the same way GetPhotoEditorView does.
        /// </summary>
        public IPhotoEditorView GetEditorView(IPhotoEditorView parentEditorView)
        {
            SavedData savedData = (SavedData)GetSavedDataFromPhotoEditorView(parentEditorView)!;
            IPhotoEditorView embbededPhotoEditorView = GetEmbbededPhotoEditorView(parentEditorView.DrawerFactory(), savedData.ParentSavedData);

            return embbededPhotoEditorView;
        }

        #endregion

        #region ICompoundTransform Implementation

        /// <summary>
        /// The compound's children are the overlay's own transforms.
        /// </summary>
        public IEnumerable<IImageTransform> SubTransforms => Transforms;

        #endregion

        #region Public Properties

        /// <summary>
        /// Replaced with the embedded view's Transforms whenever that view pushes, pops or changes
        /// a transform.
        /// </summary>
        public IEnumerable<IViewableTransform> Transforms { get; set; }

        public RectangleF NormalizedRect { get; set; }

        public IImageSource? ImageSource { get; set; }

        #endregion
    }
}
