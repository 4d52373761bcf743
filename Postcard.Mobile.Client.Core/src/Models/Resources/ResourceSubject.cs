/*
 * A titled, selectable group of resource items. The constructor sets an empty title, an empty item
 * list and Selected false, so the list is never null right after construction.
 */
using System.Collections.Generic;

namespace Postcard.Mobile.Client.Core.Models.Resources
{
    public class ResourceSubject<TResourceItem> where TResourceItem : ResourceItem
    {
        public string Title { get; set; }

        public IList<TResourceItem> Items { get; set; }

        public bool Selected { get; set; } = false;

        public ResourceSubject()
        {
            Title = "";
            Items = new List<TResourceItem>();
        }
    }
}
