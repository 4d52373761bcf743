/*
 * A project-specific clone contract, separate from System.ICloneable; it returns object, so
 * callers must cast.
 */
namespace Quaritro.Xamarin.PhotoEditor.Interfaces
{
    public interface ICloneable
    {
        object Clone();
    }
}
