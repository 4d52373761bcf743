/*
 * Links an order identifier string to a list of integer card identifiers.
 */
using System.Collections.Generic;

namespace Postcard.Mobile.Client.Sydatia.Core.Models
{
    public class Order
    {
        public string OrderId { get; set; }
        public List<int> CardIds { get; set; }
    }
}
