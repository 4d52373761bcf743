/*
 * Provides the abstract base for one image editing step: derived types keep their settings in
 * fields and update them through SetAndRaiseTransformChanged, which raises Changed only when a
 * value actually differs. Applying the step goes through PerformTransformOnImage, which returns
 * the input bitmap untouched unless a derived type overrides it. Title and Description fall back
 * to the runtime type's names, and ToString reuses Description.
 */
using System;
using Quaritro.Image.Transformations.Maui.Foundations.Transformations;
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Serialization;
using Quaritro.Xamarin.PhotoEditor.Transforms.Events;
using Quaritro.Xamarin.PhotoEditor.Visitor;

namespace Quaritro.Xamarin.PhotoEditor.Transforms;

/// <summary>
/// A Transformation object that represents a transform.
/// In most cases the deriving transformation should be able to represent
/// what actions it performs on an image by setting it to a string.
/// </summary>
public abstract class Transform : IImageTransform, ICloneable
{
    protected Transform()
    {
    }

    protected Transform(IImageTransform transform)
    {
        // nothing to do..
    }

    /// <summary>
    /// Raised with this instance as sender whenever OnChanged runs, which
    /// SetAndRaiseTransformChanged triggers only after a real value change.
    /// </summary>
    public event EventHandler<TransformChangedEventArgs>? Changed;

    /// <summary>
    /// Provides a title that can be used as UI
    /// to provide details of the type of transformation performed
    /// </summary>
    public virtual string Title => GetType().Name;

    /// <summary>
    /// Provides a detailed transformation text that can be used
    /// as a UI element to hint to users what the transformation
    /// will do
    /// </summary>
    public virtual string Description => GetType().FullName ?? GetType().Name;

    public abstract ITransformData<IImageTransform> Data { get; }

    public abstract object Clone();

    // ******** public methods ********//

    public override string ToString() => Description;

    /// <summary>
    /// Performs the transform on the insert image.
    /// </summary>
    /// <param name="image">The image to perform transform on.</param>
    /// <param name="photoEditor">The editor the transform is performed for.</param>
    /// <returns>New image having performed the transform on the inserted image.</returns>
    public virtual IBitmap PerformTransformOnImage(IBitmap image, IPhotoEditor photoEditor)
    {
        // if nothing is performed, then the same image is returned
        // derived classes should override this to actually perform
        // an transformation
        return image;
    }

    // ******** event handler ********//
    protected virtual void OnChanged(TransformChangedEventArgs args)
    {
        // Make a temporary copy of the event to avoid possibility of
        // a race condition if the last subscriber unsubscribes
        // immediately after the null check and before the event is raised.
        Changed?.Invoke(this, args);
    }

    protected virtual void OnChanged()
    {
        // Wraps this instance in new event args so subscribers can tell which transform changed.
        OnChanged(new TransformChangedEventArgs(this));
    }

    protected void SetAndRaiseTransformChanged<TProperty>(TProperty newValue, ref TProperty field)
    {
        // Static object.Equals handles null on either side and otherwise defers to the value's own
        // Equals; for example, setting 5 over 5 returns here with no event, while setting 6 over 5
        // assigns the field and raises Changed once.
        if (Equals(newValue, field))
        {
            return;
        }

        // The field is written before raising so handlers that read the property already see the
        // new value.
        field = newValue;
        OnChanged();
    }

    // ******** ITransformVisitor interface implementation ********//

    #region ITransformVisitor interface implementation

    public void Accept(ITransformVisitor visitor) => visitor.Visit(this);

    #endregion
}
