/*
 * Drives an editor's view: it sets up, cleans or resets the view, with an option to keep plugins.
 * It pushes and pops transforms, adds or removes plugins singly or in bulk, returns saved data per
 * transform and per plugin, and raises the transform observer events.
 */
using Quaritro.Xamarin.PhotoEditor.Plugins;
using Quaritro.Xamarin.PhotoEditor.Transforms;
using Quaritro.Xamarin.PhotoEditor.Visitor;
using System.Collections.Generic;

namespace Quaritro.Xamarin.PhotoEditor.Interfaces
{
    public interface IPhotoEditorViewManager : IPhotoEditorElement, ITransformObserver
    {
        void InitView(bool keepPlugin);

        void CleanView(bool keepPlugin);

        void ResetView(bool keepPlugin = false);

        void PushTransform(IImageTransform transform, bool editing = false);

        void AddPlugin(IPlugin plugin);
        void RemovePlugin(IPlugin plugin);
        void RemovePlugin(ICollection<IPlugin> plugins);

        object GetTransformSavedData(IImageTransform transform);

        object GetPluginSavedData(IPlugin plugin);

        IList<IImageTransform> GetTransforms();
        IImageTransform PopTransform();
    }
}
