/*
 * Links an order identifier to a list of card ids. CardIds is null until it is assigned.
 */
using System.Collections.Generic;

namespace Postcard.Mobile.Client.Core.Models
{
    public class Order
    {
        public string OrderId { get; set; }

        public List<int> CardIds { get; set; }
    }
}
