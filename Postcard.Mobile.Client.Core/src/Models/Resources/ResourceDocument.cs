/*
 * A versioned document holding a list of subjects, where each subject is a titled group of
 * resource items. The generic constraints tie each subject type to the item type it holds.
 * Subjects stays null until assigned.
 */
using System.Collections.Generic;

namespace Postcard.Mobile.Client.Core.Models.Resources
{
    public class ResourceDocument<TResourceSubject, TResourceItem> where TResourceSubject : ResourceSubject<TResourceItem>
        where TResourceItem : ResourceItem
    {
        public int Version { get; set; }

        public IList<TResourceSubject> Subjects { get; set; }

        public ResourceDocument()
        {
        }
    }
}
