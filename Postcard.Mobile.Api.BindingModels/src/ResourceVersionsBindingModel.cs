/*
 * Maps string keys to ResourceVersionBindingModel entries, each of which names a file.
 */
using System.Collections.Generic;

namespace Postcard.Mobile.Api.BindingModels
{
    public class ResourceVersionsBindingModel
    {
        public Dictionary<string, ResourceVersionBindingModel> Versions { get; set; }
    }
}
