/*
 * Event data naming the ActionButtonPlugin involved and the editor view, typed by TPhotoEditorView
 * and limited to classes that implement IPhotoEditorView.
 */
using System;
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Plugins;

namespace Quaritro.Xamarin.PhotoEditor.Plugins.Drawers.EventArgs
{
    public class ActionButtonPluginEventArgs<TPhotoEditorView> : System.EventArgs
        where TPhotoEditorView : class, IPhotoEditorView
    {
        public ActionButtonPlugin Plugin { get; set; }

        public TPhotoEditorView PhotoEditorViewManager { get; set; }
    }
}
