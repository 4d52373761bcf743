/*
 * Declares one read-write cached Order that is nullable, so it can be empty.
 */
using Postcard.Mobile.Client.Sydatia.Core.Models;

namespace Postcard.Mobile.Client.Sydatia.Core.Settings.Interfaces
{
    public interface IOrderSettings
    {
        public Order? CachedOrder { get; set; }
    }
}
