/*
 * Declares a visitor with one Visit overload per element kind. C# picks the overload at compile
 * time from the argument's static type.
 */
using Quaritro.Xamarin.PhotoEditor.Image;
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Plugins;

namespace Quaritro.Xamarin.PhotoEditor.Visitor;

public interface IPhotoEditorVisitor
{
    void Visit(IPhotoEditor photoEditor);
    void Visit(IPhotoEditorView photoEditor);
    void Visit(IImageSource imageSource);
    void Visit(IPlugin plugin);
    void Visit(IImageTransform transform);
}
