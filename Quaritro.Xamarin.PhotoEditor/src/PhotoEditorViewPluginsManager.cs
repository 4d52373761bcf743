/*
 * Keeps the plugins attached to a photo editor view in the order they were added, each wrapped in
 * an entry that stores whatever applying it to the view returned.
 */
using Quaritro.Xamarin.PhotoEditor.Plugins;
using Quaritro.Xamarin.PhotoEditor.Plugins.Entry;

namespace Quaritro.Xamarin.PhotoEditor;

public class PhotoEditorViewPluginsManager : IPhotoEditorViewPluginsManager
{
    public PhotoEditorViewPluginsManager(IPhotoEditorView photoEditorView)
    {
        PhotoEditorView = photoEditorView;
        PluginEntries = new List<PluginEntry>();
    }

    public IPhotoEditorView PhotoEditorView { get; }
    protected ICollection<PluginEntry> PluginEntries { get; set; }
    public IEnumerable<IPlugin> Plugins => PluginEntries.Select(e => e.Plugin);

    public void AddPlugin(IPlugin plugin)
    {
        if (plugin == null)
        {
            return;
        }

        // A null plugin is ignored; adding the same plugin twice creates two entries and applies
        // it twice.
        var entry = new PluginEntry(plugin);
        entry.SavedData = entry.Apply(PhotoEditorView);
        PluginEntries.Add(entry);
    }

    public void RemovePlugin(IPlugin plugin)
    {
        // Only the first entry matching by reference is disapplied and removed; an unknown plugin
        // is ignored.
        var pluginEntry = GetPluginEntry(plugin);
        if (pluginEntry != null)
        {
            pluginEntry.Disapply(PhotoEditorView);
            PluginEntries.Remove(pluginEntry);
        }
    }

    protected PluginEntry? GetPluginEntry(IPlugin plugin)
    {
        return PluginEntries.FirstOrDefault(p => p.Plugin == plugin);
    }
}
