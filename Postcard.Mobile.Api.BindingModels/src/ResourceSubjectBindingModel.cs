/*
 * Subject within a resource document: a LocalizedPropertyBindingModel title and its list of
 * resource items.
 */
using System.Collections.Generic;

namespace Postcard.Mobile.Api.BindingModels
{
    public class ResourceSubjectBindingModel
    {
        public LocalizedPropertyBindingModel Title { get; set; }
        public List<ResourceBindingModel> Items { get; set; }
    }
}
