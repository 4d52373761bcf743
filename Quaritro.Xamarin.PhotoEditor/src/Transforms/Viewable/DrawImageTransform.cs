/*
 * Draws an image onto the bitmap using the rectangle, angle and center inherited from
 * DrawTransform, with the rectangle and center in normalized coordinates. Rendering maps the
 * rectangle and the center to pixels with the same scale matrix, falls back to the whole bitmap
 * when no rectangle is set, and passes the angle through unchanged. TransformData records the
 * rectangle, image source, angle and center, and GenerateTransform feeds them back to the public
 * constructor.
 */
using System.Drawing;
using System.Numerics;
using Quaritro.Image.Transformations.Maui;
using Quaritro.Image.Transformations.Maui.Foundations.Transformations;
using Quaritro.Xamarin.PhotoEditor.Helpers;
using Quaritro.Xamarin.PhotoEditor.Image;
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Serialization;
using Quaritro.Xamarin.PhotoEditor.Transforms.Events;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;

namespace Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;

public class DrawImageTransform : DrawTransform
{
    private IImageSource _imageToDraw;
    /// <summary>
    /// Center and angle follow the image in this signature but are passed to the base in rectangle,
    /// angle, center order.
    /// </summary>
    public DrawImageTransform(RectangleF? normalizedRectangleF, IImageSource imageToDraw, PointF center = default, float angle = 0) : base(normalizedRectangleF, angle, center)
    {
        ImageToDraw = imageToDraw;
    }

    public DrawImageTransform(DrawImageTransform transform) : base(transform)
    {
        ImageToDraw = transform.ImageToDraw;
    }

    public IImageSource ImageToDraw
    {
        get => _imageToDraw;
        set
        {
            // Only a value that differs by Equals replaces the source and raises the change event.
            if (value.Equals(_imageToDraw))
            {
                return;
            }
            _imageToDraw = value;
            OnChanged(new TransformChangedEventArgs(this));
        }
    }
    
    public override ITransformData<IImageTransform> Data => new TransformData(this);

    protected override IViewableTransformDrawer GetDrawer(IViewableTransformDrawerFactory drawerFactory)
    {
        return drawerFactory.GetTransformDrawer(this);
    }

    public override IBitmap PerformTransformOnImage(IBitmap image, IPhotoEditor photoEditor)
    {
        var transformationMatrix = Matrix3x2.CreateScale(image.Width, image.Height);
        // A null rectangle means the whole bitmap, which is the unit rectangle scaled by the
        // matrix.
        RectangleF rectangle = RectangleF.Empty;
        if (NormalizedRectangleF is not null)
        {
            // Example: the scale matrix maps a normalized rectangle (0.25, 0.25, 0.5, 0.5) on a
            // 400x200 bitmap to position (100, 50) and size 200x100.
            rectangle = RectangleFHelpers.Transform(NormalizedRectangleF.Value, transformationMatrix);
        }
        else
        {
            rectangle = RectangleFHelpers.Transform(new RectangleF(0, 0, 1f, 1f), transformationMatrix);
        }
        
        // Center is scaled the same way, so (0.5, 0.5) becomes (200, 100) on a 400x200 bitmap.
        var centerPoint = PointFHelpers.Transform(Center, transformationMatrix);
        // Unlike the overlay transform, the position stays in floating point and is not rounded to
        // whole pixels.
        return new DrawImageTransformation
        {
            ImageToDraw = ImageToDraw.GetImage(),
            Position = rectangle,
            Angle = Angle,
            Center = centerPoint
        }.Transform(image);
        
    }

    public override object Clone()
    {
        return new DrawImageTransform(this);
    }

    public struct TransformData : ITransformData<DrawImageTransform>
    {
        public RectangleF? NormalizedRectangleF { get; set; }
        public IImageSource ImageToDraw { get; set; }
        public float Angle { get; set; }
        public PointF Center { get; set; }
        
        public TransformData(DrawImageTransform drawImageTransform)
        {
            NormalizedRectangleF = drawImageTransform.NormalizedRectangleF;
            ImageToDraw = drawImageTransform.ImageToDraw;
            Angle = drawImageTransform.Angle;
            Center = drawImageTransform.Center;
        }

        public DrawImageTransform GenerateTransform()
        {
            // Arguments follow the constructor's order, with center before angle.
            return new DrawImageTransform(NormalizedRectangleF, ImageToDraw, Center, Angle);
        }
    }
}
