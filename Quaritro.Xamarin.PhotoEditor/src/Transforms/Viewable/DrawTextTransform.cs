/*
 * Draws a text string onto the bitmap at a normalized center point, with an angle, a color and a
 * font size measured as a fraction of the bitmap's height. Besides the general transform-changed
 * event, it raises TextChanged when the text or the color changes, but not for font size, angle or
 * center. Rendering scales the center to pixels and the font size by the height, then passes them
 * to a text-drawing transformation. TransformData records text, angle, font size, color and
 * center, and regenerating goes through the public constructor.
 */
using System.Drawing;
using System.Numerics;
using Quaritro.Image.Transformations.Maui;
using Quaritro.Image.Transformations.Maui.Foundations.Transformations;
using Quaritro.Xamarin.PhotoEditor.Helpers;
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Serialization;
using Quaritro.Xamarin.PhotoEditor.Transforms.Events;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;

namespace Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;

public class DrawTextTransform : DrawTransform
{
    /// <summary>
    /// Raised, alongside the general change event, only from the Text and Color setters.
    /// </summary>
    public event EventHandler<TransformChangedEventArgs> TextChanged;
    
    private string _text;
    private float _fontSize;
    private Color _color;
    
    /// <summary>
    /// The base rectangle is set to RectangleF.Empty, not null, and PerformTransformOnImage here
    /// does not read it.
    /// </summary>
    public DrawTextTransform(string text, Color color = default ,float angle = 0, float fontSize = 0.1f, PointF center = default) : base(RectangleF.Empty, angle)
    {
        Text = text;
        FontSize = fontSize;
        Center = center;
        
        // default(Color) is the empty color, so only an omitted or empty color becomes black; a
        // color built with FromArgb, even a fully transparent one, does not equal default and is
        // kept.
        if (color == default)
        {
            Color = Color.Black;
        }
        else
        {
            Color = color;
        }
    }

    protected DrawTextTransform(DrawTextTransform transform) : base(transform)
    {
        // The base copy has already set Center, so the later Center assignment returns early;
        // Text, FontSize and Color start from null, zero and empty, so each raises events when it
        // differs from those.
        Text = transform.Text;
        FontSize = transform.FontSize;
        Color = transform.Color;
        Center = transform.Center;
    }

    public string Text
    {
        get => _text;
        set
        {
            if (value.Equals(_text))
            {
                return;
            }
            _text = value;
            OnChanged(new TransformChangedEventArgs(this));
            OnTextChanged(new TransformChangedEventArgs(this));
        }
    }

    public float FontSize
    {
        get => _fontSize;
        set
        {
            if (value.Equals(_fontSize))
            {
                return;
            }
            _fontSize = value;
            OnChanged(new TransformChangedEventArgs(this));
        }
    }

    public Color Color
    {
        get => _color;
        set
        {
            if (value.Equals(_color))
            {
                return;
            }
            _color = value;
            OnChanged(new TransformChangedEventArgs(this));
            OnTextChanged(new TransformChangedEventArgs(this));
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
        
        PointF centerPoint = PointFHelpers.Transform(Center, transformationMatrix);

        // Example: the default 0.1 on an 800-pixel-tall bitmap gives a font size of 80, so the
        // text keeps the same proportion at any resolution.
        var fontSize = FontSize * image.Height;
        var drawTextTransformation = new DrawTextTransformation
        {
            TextToDraw = Text,
            Angle = Angle,
            FontSize = fontSize,
            Color = Color,
            Center = centerPoint
        };
        return drawTextTransformation.Transform(image);
    }
    
    public override object Clone()
    {
        return new DrawTextTransform(this);
    }

    
    /// <summary>
    /// Virtual, so subclasses can override how the text-change notification is raised.
    /// </summary>
    protected virtual void OnTextChanged(TransformChangedEventArgs args)
    {
        TextChanged?.Invoke(this, args);
    }

    /// <summary>
    /// The rectangle is not captured; a regenerated transform gets RectangleF.Empty from the
    /// constructor, and a stored empty color comes back as black.
    /// </summary>
    public struct TransformData : ITransformData<DrawTextTransform>
    {
        public string Text { get; set; }
        public float Angle { get; set; }
        public float FontSize { get; set; }
        public Color Color { get; set; }
        public PointF Center { get; set; }
        
        public TransformData(DrawTextTransform drawTextTransform)
        {
            Text = drawTextTransform.Text;
            Angle = drawTextTransform.Angle;
            FontSize = drawTextTransform.FontSize;
            Color = drawTextTransform.Color;
            Center = drawTextTransform.Center;
        }

        public DrawTextTransform GenerateTransform()
        {
            return new DrawTextTransform(Text, Color, Angle, FontSize, Center);
        }
    }
}
