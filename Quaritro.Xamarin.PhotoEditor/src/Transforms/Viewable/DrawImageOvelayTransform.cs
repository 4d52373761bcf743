/*
 * Draws another image over the bitmap inside a rectangle given in normalized coordinates, and
 * raises the transform-changed event when the rectangle or the overlay image changes. Rendering
 * scales the rectangle to the bitmap's pixel size, rounds it to whole pixels, and hands it with
 * the overlay image to an overlay transformation. TransformData stores the rectangle and the image
 * source so an equivalent transform can be regenerated, and the copy constructor backs Clone.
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

public class DrawImageOvelayTransform : ViewableTransform
{
    private RectangleF _normalizedRectangleF;
    private IImageSource _imageToDraw;
    
    public RectangleF NormalizedRectangleF
    {
        get => _normalizedRectangleF;
        set
        {
            if (value.Equals(_normalizedRectangleF))
            {
                return;
            }
            
            _normalizedRectangleF = value;
            OnChanged(new TransformChangedEventArgs(this));
        }
    }

    public IImageSource ImageToDraw
    {
        get => _imageToDraw;
        set
        {
            // Change is detected with Equals on the image source, so what counts as a new image
            // depends on that type's equality.
            if (value.Equals(_imageToDraw))
            {
                return;
            }
            _imageToDraw = value;
            OnChanged(new TransformChangedEventArgs(this));
        }
    }

    /// <summary>
    /// The setters compare against the field defaults, null and the empty rectangle, so a change
    /// event is raised for each copied value that differs from them.
    /// </summary>
    public DrawImageOvelayTransform(DrawImageOvelayTransform transform) : base(transform)
    {
        NormalizedRectangleF = transform.NormalizedRectangleF;
        ImageToDraw = transform.ImageToDraw;
    }

    public DrawImageOvelayTransform(RectangleF position, IImageSource imageToDraw)
    {
        NormalizedRectangleF = position;
        ImageToDraw = imageToDraw;
    }
    
    public override ITransformData<IImageTransform> Data => new TransformData(this);

    protected override IViewableTransformDrawer GetDrawer(IViewableTransformDrawerFactory drawerFactory)
    {
        return drawerFactory.GetTransformDrawer(this);
    }
    
    public override IBitmap PerformTransformOnImage(IBitmap image, IPhotoEditor photoEditor)
    {
        // The matrix scales x by the width and y by the height. Example: on a 1024x768 bitmap, a
        // normalized left of 0.1 maps to 102.4 and a top of 0.1 to 76.8, which Rectangle.Round
        // turns into 102 and 77.
        var transform = Matrix3x2.CreateScale(image.Width, image.Height);
        var position = RectangleFHelpers.Transform(NormalizedRectangleF, transform);
        var rectangle = Rectangle.Round(position);

        // GetImage is called on every render, so the overlay image is fetched each time the
        // transform is performed.
        return new ImageOverlayTransformation
        {
            ImageToDraw = ImageToDraw.GetImage(),
            Position = rectangle
        }.Transform(image);
    }

    public override object Clone()
    {
        return new DrawImageOvelayTransform(this);
    }

    /// <summary>
    /// Holds the image source object itself rather than pixel data.
    /// </summary>
    public struct TransformData : ITransformData<DrawImageOvelayTransform>
    {
        public RectangleF NormalizedRectangleF { get; set; }
        public IImageSource ImageToDraw { get; set; }
        
        public TransformData(DrawImageOvelayTransform drawImageOvelayTransform)
        {
            NormalizedRectangleF = drawImageOvelayTransform.NormalizedRectangleF;
            ImageToDraw = drawImageOvelayTransform.ImageToDraw;
        }

        public DrawImageOvelayTransform GenerateTransform()
        {
            return new DrawImageOvelayTransform(NormalizedRectangleF, ImageToDraw);
        }
    }
}
