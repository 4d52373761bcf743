/*
 * Declares a visitor with one Visit method that takes a plugin.
 */
using Quaritro.Xamarin.PhotoEditor.Plugins;

namespace Quaritro.Xamarin.PhotoEditor.Visitor;

public interface IPluginVisitor
{
    void Visit(IPlugin plugin);
}
