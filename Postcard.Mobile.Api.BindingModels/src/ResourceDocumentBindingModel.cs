/*
 * Versioned resource document: an int version plus a list of subjects, each grouping resource
 * items.
 */
using System.Collections.Generic;

namespace Postcard.Mobile.Api.BindingModels
{
    public class ResourceDocumentBindingModel
    {
        public int Version { get; set; }
        public List<ResourceSubjectBindingModel> Subjects { get; set; }
    }
}
