/*
 * Keeps one cached Order in Preferences as JSON under a single key. Reading gives null when
 * nothing is stored; otherwise it deserializes the stored text on every access.
 */
using Microsoft.Maui.Storage;
using Postcard.Mobile.Client.Sydatia.Core.Models;
using Postcard.Mobile.Client.Sydatia.Core.Settings.Interfaces;
using Postcard.Mobile.Tools.Extensions;

namespace Postcard.Mobile.Client.Sydatia.Core.Settings
{
    /// <inheritdoc />
    public class OrderSettings : IOrderSettings
    {
        private const string CachedOrderKey = "cached_order_key";

        /// <inheritdoc />
        public Order CachedOrder
        {
            get => Preferences.Default.Get(CachedOrderKey, default(string))?.ToObject<Order>();
            // Only assignment updates the stored copy; changes made to an Order after it is read
            // are not saved.
            set => Preferences.Default.Set(CachedOrderKey, value.ToJson());
        }
    }
}
