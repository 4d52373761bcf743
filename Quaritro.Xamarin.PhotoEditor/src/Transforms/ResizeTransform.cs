/*
 * Resizes an image to a stored target width, height and scale mode. Changing any of the three goes
 * through SetAndRaiseTransformChanged. When applied, the editor's ScaleMode is translated into the
 * image library's ScaleMode, and the work is handed to that library's ResizeTransformations. Clone
 * uses the copy constructor. The nested TransformData struct is a plain snapshot of the three
 * values, and GenerateTransform rebuilds a new, independent transform from it.
 */
using System;
using System.Drawing;
using Quaritro.Image.Transformations.Maui.Foundations.Transformations;
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Serialization;
using Point = System.Drawing.Point;

namespace Quaritro.Xamarin.PhotoEditor.Transforms
{
    public class ResizeTransform : Transform
    {
        /// <summary>
        /// Leaves width and height at 0 and the mode at its default enum value.
        /// </summary>
        protected ResizeTransform()
        {
        }

        /// <summary>
        /// Mode defaults to ScaleToFill when omitted.
        /// </summary>
        public ResizeTransform(Size size, ScaleMode mode = ScaleMode.ScaleToFill)
        {
            Width = size.Width;
            Height = size.Height;
            Mode = mode;
        }
        
        public ResizeTransform(int width, int height, ScaleMode mode = ScaleMode.ScaleToFill) : this(new Size(width, height), mode)
        {
        }
        
        /// <summary>
        /// Copies the base state through the base copy constructor, then copies the three resize
        /// settings.
        /// </summary>
        protected ResizeTransform(ResizeTransform resizeTransform) : base(resizeTransform)
        {
            Height = resizeTransform.Height;
            Width = resizeTransform.Width;
            Mode = resizeTransform.Mode;
        }

        /// <summary>
        /// Each read builds a fresh snapshot; editing the returned data does not touch this
        /// transform.
        /// </summary>
        public override ITransformData<IImageTransform> Data => new TransformData(this);

        private int  _height;
        private int  _width;
        private ScaleMode _mode;

        public int Height
        {
            get => _height;
            set => SetAndRaiseTransformChanged(value, ref _height);
        }

        public int Width
        {
            get => _width;
            set => SetAndRaiseTransformChanged(value, ref _width);
        }

        public ScaleMode Mode
        {
            get => _mode;
            set => SetAndRaiseTransformChanged(value, ref _mode);
        }
        
        public override string Title => "ResizeTransform";
        
        /// <summary>
        /// A 200 by 100 AspectFit resize reads "Resize - mode: AspectFit [200, 100]".
        /// </summary>
        public override string Description => $"Resize - mode: {Mode} [{Width}, {Height}]";

        public override IBitmap PerformTransformOnImage(IBitmap image, IPhotoEditor photoEditor)
        {
            return CreateResizeImage(image, Width, Height, Mode);
        }

        public override object Clone()
        {
            return new ResizeTransform(this);
        }

        private IBitmap CreateResizeImage(IBitmap image, int newWidth, int newHeight, ScaleMode mode)
        {
            Quaritro.Image.Transformations.Maui.ScaleMode scaleMode;
            
            // Maps each supported mode one to one. An undefined value, such as a cast integer, is
            // only rejected here, when the image is transformed, and not when the mode is set.
            switch (mode)
            {
                case ScaleMode.ScaleToFill:
                    scaleMode = Quaritro.Image.Transformations.Maui.ScaleMode.ScaleToFill;
                    break;
                case ScaleMode.AspectFit:
                    scaleMode = Quaritro.Image.Transformations.Maui.ScaleMode.AspectFit;
                    break;
                case ScaleMode.AspectFill:
                    scaleMode = Quaritro.Image.Transformations.Maui.ScaleMode.AspectFill;
                    break;
                case ScaleMode.MinimumSize:
                    scaleMode = Quaritro.Image.Transformations.Maui.ScaleMode.MinimumSize;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(mode), mode, null);
            }

            var resizeTransformations = new Quaritro.Image.Transformations.Maui.ResizeTransformations
            {
                Height = newHeight,
                Width = newWidth,
                ScaleMode = scaleMode
            };

            return resizeTransformations.Transform(image);
        }
        
        /// <summary>
        /// Holds the three settings as plain values so they can be stored and turned back into a
        /// transform later.
        /// </summary>
        public struct TransformData : ITransformData<ResizeTransform>
        {
            public      int Height { get; set; }
            public      int Width  { get; set; }
            public      ScaleMode Mode  { get; set; }

            public TransformData(ResizeTransform transform)
            {
                Height = transform.Height;
                Width = transform.Width;
                Mode = transform.Mode;
            }

            public ResizeTransform GenerateTransform()
            {
                // Passes Width before Height to match the int constructor's parameter order.
                return new ResizeTransform(Width, Height, Mode);  
            }
        }
    }
}
