/*
 * Rotates the image by a whole number of degrees, kept normalized to 0–359 by both the constructor
 * and the setter. Changes made through Degrees notify the view, rendering delegates to
 * RotateTransformation, and TransformData stores only the angle.
 */
using Quaritro.Image.Transformations.Maui;
using Quaritro.Image.Transformations.Maui.Foundations.Transformations;
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Serialization;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers.Interfaces;

namespace Quaritro.Xamarin.PhotoEditor.Transforms.Viewable
{
    public class RotateTransform : ViewableTransform
    {
        #region Constructor

        public RotateTransform(int degrees = 0)
        {
            // Writes the field directly, so construction raises no change notification.
            _degrees = NormalizeDegrees(degrees);
        }

        public RotateTransform(RotateTransform transform)
            : base(transform)
        {
            // The source's value is already normalized, so it is copied as is.
            _degrees = transform.Degrees;
        }

        #endregion

        #region ITransformData<IImageTransform> Implementation

        public override ITransformData<IImageTransform> Data => new TransformData(this);

        #endregion

        #region IImageTransform Implementation

        public override string Title => nameof(RotateTransform);

        public override string Description => $"Rotate {Degrees}°";

        protected override IViewableTransformDrawer GetDrawer(IViewableTransformDrawerFactory drawerFactory)
            => drawerFactory.GetTransformDrawer(this);

        #endregion

        #region TransformData Struct

        public struct TransformData : ITransformData<RotateTransform>
        {
            public int Degrees { get; set; }

            public TransformData(RotateTransform transform)
            {
                Degrees = transform.Degrees;
            }

            /// <summary>
            /// Going through the constructor normalizes again, so stored data that is out of range
            /// still yields an angle from 0 to 359.
            /// </summary>
            public RotateTransform GenerateTransform()
                => new(Degrees);
        }

        #endregion

        #region IImageTransform Implementation

        public override IBitmap PerformTransformOnImage(IBitmap image, IPhotoEditor photoEditor)
            => new RotateTransformation
            {
                Degrees = Degrees,
            }.Transform(image);

        #endregion

        #region ICloneable Implementation
        public override object Clone()
            => new RotateTransform(this);

        #endregion

        #region Private Methods

        private int NormalizeDegrees(int degrees)
        {
            // The inner % keeps the sign of degrees, so adding 360 before the second % brings
            // negative values into range. For -90 the steps give -90, 270, 270; for 450 they give
            // 90, 450, 90.
            return (degrees % 360 + 360) % 360;
        }

        #endregion

        #region Public Properties

        private int _degrees;
        public int Degrees
        {
            get => _degrees;

            #region Notify View of change
            // The value is normalized before it is stored, so listeners and Data see only 0–359;
            // for example, setting 720 stores 0.
            set => SetAndRaiseTransformChanged(NormalizeDegrees(value), ref _degrees);
            #endregion
        }

        #endregion
    }
}
