/*
 * Groups items under a title with a Selected flag; the constructor starts Title as "" and Items as
 * an empty list, so neither is null unless reassigned.
 */
using System.Collections.Generic;

namespace Postcard.Mobile.Client.Sydatia.Core.Models.Resources
{
    public class ResourceSubject<TResourceItem> where TResourceItem : ResourceItem
    {
        public ResourceSubject()
        {
            Title = "";
            Items = new List<TResourceItem>();
        }

        public string Title { get; set; }

        public IList<TResourceItem> Items { get; set; }

        public bool Selected { get; set; }
    }
}
