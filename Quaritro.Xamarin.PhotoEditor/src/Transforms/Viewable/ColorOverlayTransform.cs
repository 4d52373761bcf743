/*
 * A viewable transform that holds a single color string and raises the transform-changed event
 * when it changes. It serializes to a TransformData struct from which an equivalent transform can
 * be rebuilt. Its drawer comes from the factory overload for this type, and image rendering is
 * routed through ColorImage.
 */
using Quaritro.Image.Transformations.Maui.Foundations.Transformations;
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Serialization;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;

namespace Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;

public class ColorOverlayTransform : ViewableTransform
{
    private string _color;

    public string Color
    {
        get => _color;
        // The backing field is passed by reference to the base helper, so the helper can write the
        // field itself.
        set => this.SetAndRaiseTransformChanged(value, ref _color);
    }

    public ColorOverlayTransform(string color)
    {
        Color = color;
    }
    
    /// <summary>
    /// Copy constructor used by Clone: base state is copied by the base constructor, then the color
    /// is reassigned through the property.
    /// </summary>
    protected ColorOverlayTransform(ColorOverlayTransform transform) : base(transform)
    {
        Color = transform.Color;
    }
    
    public override ITransformData<IImageTransform> Data => new TransformData(this);

    public override string Title => "Color Overlay";
    public override string Description => $"Color : {Color}";

    public override object Clone()
    {
        return new ColorOverlayTransform(this);
    }

    protected override IViewableTransformDrawer GetDrawer(IViewableTransformDrawerFactory drawerFactory)
    {
        return drawerFactory.GetTransformDrawer(this);
    }

    public override IBitmap PerformTransformOnImage(IBitmap image, IPhotoEditor photoEditor)
    {
        return ColorImage(image);
    }

    private IBitmap ColorImage(IBitmap image)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Serializable snapshot holding only the color; GenerateTransform goes through the public
    /// constructor, so no other base-class state is carried over.
    /// </summary>
    public struct TransformData : ITransformData<ColorOverlayTransform>
    {
        public string Color { get; set; }

        public TransformData(ColorOverlayTransform transform)
        {
            Color = transform.Color;
        }

        public ColorOverlayTransform GenerateTransform()
        {
            return new ColorOverlayTransform(Color);
        }
    }
}
