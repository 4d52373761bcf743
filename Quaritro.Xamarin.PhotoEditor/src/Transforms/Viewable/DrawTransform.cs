/*
 * Abstract base for drawing transforms, holding an optional normalized rectangle, an angle and a
 * normalized center. Each setter raises the transform-changed event only when the value actually
 * changes. The drawing subclasses read these values and scale them to the bitmap when rendering. A
 * small event-args type in the same file carries a transform together with an inner EventArgs.
 */
using System.Drawing;
using Quaritro.Image.Transformations.Maui.Foundations.Transformations;
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Serialization;
using Quaritro.Xamarin.PhotoEditor.Transforms.Events;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;

namespace Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;

public abstract class DrawTransform : ViewableTransform
{
    private RectangleF? _normalizedRectangleF;
    private float _angle;
    private PointF _center;
    public RectangleF? NormalizedRectangleF
    {
        get => _normalizedRectangleF;
        set
        {
            // Nullable equality: null equals only null, so switching between null and any
            // rectangle, including the empty one, counts as a change.
            if (value.Equals(_normalizedRectangleF))
            {
                return;
            }
            _normalizedRectangleF = value;
            OnChanged(new TransformChangedEventArgs(this));
        }
    }

    public float Angle
    {
        get => _angle;
        set
        {
            if (value.Equals(_angle))
            {
                return;
            }
            _angle = value;
            OnChanged(new TransformChangedEventArgs(this));
        }
    }

    public PointF Center
    {
        get => _center;
        set
        {
            if (value.Equals(_center))
            {
                return;
            }
            _center = value;
            OnChanged(new TransformChangedEventArgs(this));
        }
    }

    /// <summary>
    /// Neither Delegate nor DefaultMaxSizeRatio is copied by the copy constructor, so a clone
    /// starts with no delegate and a ratio of 0.30.
    /// </summary>
    public IDrawTransformDelegate? Delegate { get; set; }

    public float DefaultMaxSizeRatio { get; set; } = 0.30f;

    /// <summary>
    /// Runs after the base copy and assigns through the setters, so a change event fires for each
    /// value that differs from the field defaults.
    /// </summary>
    public DrawTransform(DrawTransform transform) : base(transform)
    {
        NormalizedRectangleF = transform.NormalizedRectangleF;
        Angle = transform.Angle;
        Center = transform.Center;
    }
    
    public DrawTransform(RectangleF? normalizedRectangleF, float angle = 0, PointF center = default)
    {
        NormalizedRectangleF = normalizedRectangleF;
        Angle = angle;
        Center = center;
    }
}

/// <summary>
/// Extends the change event args with SubEventArgs, an inner EventArgs passed in together with the
/// transform.
/// </summary>
public class ImageOverlayTransformChangeEventArgs : TransformChangedEventArgs
{
    public EventArgs SubEventArgs { get; }
    
    public ImageOverlayTransformChangeEventArgs(IImageTransform transform, EventArgs subEventArgs) : base(transform)
    {
        SubEventArgs = subEventArgs;
    }
}
