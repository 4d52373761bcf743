/*
 * A compound transform built from one crop child and one rotation child, reached through the
 * Rotate and Crop lookups. Rendering rotates the input first and then crops the rotated bitmap,
 * disposing the intermediate bitmap when it is neither the input nor the output. TransformData
 * keeps only the degrees and the normalized crop rectangle, and GenerateTransform rebuilds the
 * pair from them.
 */
using System.Drawing;
using Quaritro.Image.Transformations.Maui.Foundations.Transformations;
using Quaritro.Image.Transformations.Platforms;
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Serialization;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;

namespace Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;

public class CropRotateTransform :  ViewableCompoundTransform<IViewableTransform, IViewableTransformDrawer>
{
    /// <summary>
    /// Returns the first child of each type, or null when the compound holds none; Transforms is
    /// scanned again on every access.
    /// </summary>
    public RotateTransform? Rotate => this.Transforms.OfType<RotateTransform>().FirstOrDefault();
    public CropTransform? Crop => this.Transforms.OfType<CropTransform>().FirstOrDefault();

    /// <summary>
    /// Zero degrees and the unit rectangle, which covers the whole image in normalized coordinates.
    /// </summary>
    public CropRotateTransform() : this(0, new RectangleF(0f, 0f, 1f, 1f))
    {
        
    }

    public CropRotateTransform(int degrees, RectangleF rectangleF) : base(() => CreateTransforms(degrees, rectangleF))
    {
        
    }
    
    protected CropRotateTransform(CropRotateTransform transform) : base(transform)
    {
        
    }

    protected override IViewableTransformDrawer GetDrawer(IViewableTransformDrawerFactory drawerFactory)
    {
        return drawerFactory.GetTransformDrawer(this);
    }

    /// <summary>
    /// The list holds the crop before the rotation, but PerformTransformOnImage finds both children
    /// by type, so this order does not decide the order in which they touch the bitmap.
    /// </summary>
    private static IEnumerable<IViewableTransform> CreateTransforms(int degrees, RectangleF rectangleF)
    {
        var cropTransform = new CropTransform(rectangleF);
        var rotateTransform = new RotateTransform(degrees);

        return [cropTransform, rotateTransform];
    }

    public override IBitmap PerformTransformOnImage(IBitmap image, IPhotoEditor photoEditor)
    {
        var rotatedImage = Rotate.PerformTransformOnImage(image, photoEditor);
        var croppedImage = Crop.PerformTransformOnImage(rotatedImage, photoEditor);

        // Disposal is skipped when rotation returned the input itself, which belongs to the
        // caller, or when cropping returned the rotated bitmap, which is the result; otherwise the
        // rotated bitmap is only an intermediate.
        if (!image.IsEqualsTo(rotatedImage) && !rotatedImage.IsEqualsTo(croppedImage))
        {
            rotatedImage.Dispose();
        }

        return croppedImage;
    }

    public override ITransformData<IImageTransform> Data => new TransformData(this);

    public override object Clone()
    {
        return new CropRotateTransform(this);
    }

    public struct TransformData : ITransformData<CropRotateTransform>
    {
        public int Degrees { get; set; }
        public RectangleF NormalizedRectangleF { get; set; }

        public TransformData(CropRotateTransform transform)
        {
            // Values come from the first rotate and crop children found by the lookups.
            Degrees = transform.Rotate.Degrees;
            NormalizedRectangleF = transform.Crop.NormalizedCropRectF;
        }

        public CropRotateTransform GenerateTransform()
        {
            return new CropRotateTransform(Degrees, NormalizedRectangleF);
        }
    }
}
