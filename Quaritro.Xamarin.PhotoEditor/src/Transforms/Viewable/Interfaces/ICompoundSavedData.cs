/*
 * Describes saved data that holds a sequence of viewable transform entries as its sub-transforms.
 */
using Quaritro.Xamarin.PhotoEditor.Transforms.Entry;

namespace Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;

public interface ICompoundSavedData
{
    public IEnumerable<ViewableTransformEntry> SubTransformEntries { get; }
}
