/*
 * Single read-write property holding the cached Order.
 */
using Postcard.Mobile.Client.Core.Models;

namespace Postcard.Mobile.Client.Core.Settings.Interfaces
{
    public interface IOrderSettings
    {
        Order CachedOrder { get; set; }
    }
}
