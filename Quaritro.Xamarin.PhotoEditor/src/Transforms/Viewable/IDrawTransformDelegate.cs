/*
 * Notified when a drawer receives a touch on a DrawTransform.
 */
namespace Quaritro.Xamarin.PhotoEditor.Transforms.Viewable
{
    public interface IDrawTransformDelegate
    {
        void DidDrawerGetTouch(DrawTransform transform);
    }
}
