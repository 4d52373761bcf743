/*
 * Supplies one shared drawer of each kind. Each drawer is built through its parameterless
 * constructor the first time its property is read and is reused afterward, so repeated GetDrawer
 * calls on apply and disapply reach the same instance.
 */
using System;
using Quaritro.Xamarin.PhotoEditor.Plugins.Drawers.Interfaces;

namespace Quaritro.Xamarin.PhotoEditor.Plugins.Drawers
{
    public class PluginDrawerFactory : IPluginDrawerFactory
    {
        private readonly Lazy<ActionButtonPluginDrawer> _actionButtonDrawerLazy = new Lazy<ActionButtonPluginDrawer>();

        private readonly Lazy<PlaceHolderPluginDrawer> _placeHolderDrawerLazy = new Lazy<PlaceHolderPluginDrawer>();
        public readonly Lazy<RotateButtonPluginDrawer> _rotateButtonDrawer = new Lazy<RotateButtonPluginDrawer>();

        public IPluginDrawer ActionButtonDrawer => _actionButtonDrawerLazy.Value;

        public IPluginDrawer PlaceholderDrawer => _placeHolderDrawerLazy.Value;

        public IPluginDrawer RotateButtonDrawer => _rotateButtonDrawer.Value;
    }
}
