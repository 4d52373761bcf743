/*
 * Pairs a plugin with the data its apply step returned, so that removal can hand that data back.
 * Apply stores the plugin's result in SavedData, and Disapply passes it in the
 * DisapplyPluginContext. Calling Disapply before Apply sends null unless the two-argument
 * constructor supplied data.
 */
using Quaritro.Xamarin.PhotoEditor.Plugins.Context;

namespace Quaritro.Xamarin.PhotoEditor.Plugins.Entry
{
    public class PluginEntry<TPlugin> : IPluginEntry<TPlugin> where TPlugin : class, IPlugin
    {
        public TPlugin Plugin { get; set; }
        public object SavedData { get; set; }

        public PluginEntry(TPlugin plugin)
        {
            Plugin = plugin;
        }

        /// <summary>
        /// Lets an entry be rebuilt for a plugin that is already applied, so Disapply can still
        /// pass its saved data.
        /// </summary>
        public PluginEntry(TPlugin plugin, object savedData)
        {
            Plugin = plugin;
            SavedData = savedData;
        }

        public object Apply(IPhotoEditorView photoEditorView)
        {
            SavedData = Plugin.ApplyOnPhotoEditorView(new ApplyPluginContext()
            {
                PhotoEditorView = photoEditorView,
                Plugin = Plugin
            });
            return SavedData;
        }

        public void Disapply(IPhotoEditorView photoEditorView)
        {
            Plugin.DisapplyOnPhotoEditorView(new DisapplyPluginContext()
            {
                Plugin = Plugin,
                PhotoEditorView = photoEditorView,
                SavedData = SavedData
            });
        }
    }

    public class PluginEntry : PluginEntry<IPlugin>
    {
        public PluginEntry(IPlugin plugin) : base(plugin)
        {
        }

        public PluginEntry(IPlugin plugin, object savedData) : base(plugin, savedData)
        {
        }
    }
}
