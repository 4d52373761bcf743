/*
 * Crops a bitmap to a rectangle stored in normalized coordinates, where 0 to 1 spans the image's
 * width and height, and raises the transform-changed event when that rectangle changes. The helper
 * class adds an extension that turns a rectangle with negative width or height into an equivalent
 * one with positive size. TransformData captures the rectangle so a new CropTransform can be built
 * from it.
 */
using System.Drawing;
using System.Numerics;
using Quaritro.Image.Transformations.Maui;
using Quaritro.Image.Transformations.Maui.Foundations.Transformations;
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Serialization;
using Quaritro.Xamarin.PhotoEditor.Transforms.Events;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;

namespace Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;

public static class Matrix3x2Helpers
{
    /// <summary>
    /// RectangleF is a struct, so the parameter is a copy and the adjusted copy is what gets
    /// returned. Example: X 0.8 with Width -0.5 has Right 0.3, giving X 0.3 and Width 0.5.
    /// </summary>
    public static RectangleF Normalized(this RectangleF m)
    {
        if (m.Width < 0)
        {
            m.X = m.Right;
            m.Width = -m.Width;
        }
        if (m.Height < 0)
        {
            m.Y = m.Bottom;
            m.Height = -m.Height;
        }

        return m;
    }
}

public class CropTransform : ViewableTransform
{
    private RectangleF _normalizedCropRectF;

    public RectangleF NormalizedCropRectF
    {
        get => _normalizedCropRectF;
        set
        {
            if (value.Equals(_normalizedCropRectF))
            {
                return;
            }

            _normalizedCropRectF = value;
            OnChanged(new TransformChangedEventArgs(this));
        }
    }
    
    /// <summary>
    /// Unit rectangle, so by default the crop keeps the whole image.
    /// </summary>
    public CropTransform() : this(new RectangleF(0, 0, 1, 1))
    {
            
    }

    public CropTransform(RectangleF normalizedCropRectF)
    {
        // Writes the field directly, so constructing raises no change event.
        _normalizedCropRectF = normalizedCropRectF;
    }

    protected CropTransform(CropTransform transform) : base(transform)
    {
        // Goes through the setter, so a change event is raised here unless the source rectangle
        // equals the empty default.
        NormalizedCropRectF = transform.NormalizedCropRectF;
    }


    public override string Description => $"Crop({NormalizedCropRectF})";
        
    protected override IViewableTransformDrawer GetDrawer(IViewableTransformDrawerFactory drawerFactory)
    {
        return drawerFactory.GetTransformDrawer(this);
    }
        
    public override IBitmap PerformTransformOnImage(IBitmap image, IPhotoEditor photoEditor)
    {
        var imgWidth = image.Width;
        var imgHeight = image.Height;
        // Edges are scaled to pixels and truncated by the int casts. Example: rectangle (0.1,
        // 0.25, 0.5, 0.5) on a 1000x800 image gives left 100, top 200, right 600 and bottom 600, a
        // 500x400 crop.
        var fromX = NormalizedCropRectF.Left * imgWidth;
        var fromY = NormalizedCropRectF.Top * imgHeight;
        var toX = NormalizedCropRectF.Right * imgWidth;
        var toY = NormalizedCropRectF.Bottom * imgHeight;

        return new CropTransformation(Rectangle.FromLTRB((int) fromX, (int) fromY, (int) toX, (int) toY)).Transform(image);
    }

    public override ITransformData<IImageTransform> Data => new TransformData(this);

    public override object Clone()
    {
        return new CropTransform(this);
    }

    public struct TransformData : ITransformData<CropTransform>
    {
        public RectangleF NormalizedRectangleF { get; set; }

        public TransformData(CropTransform transform)
        {
            NormalizedRectangleF = transform.NormalizedCropRectF;
        }

        public CropTransform GenerateTransform()
        {
            return new CropTransform(NormalizedRectangleF);
        }
    }
}
