/*
 * Maps string keys to ResourceVersion entries. The dictionary is not created here, so Versions is
 * null until assigned.
 */
using System.Collections.Generic;

namespace Postcard.Mobile.Client.Core.Models.Resources
{
    public class ResourceVersions
    {
        public Dictionary<string, ResourceVersion> Versions { get; set; }

        public ResourceVersions()
        {
        }
    }
}
