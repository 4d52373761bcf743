/*
 * Carries a single Filename string that is null until set.
 */
namespace Postcard.Mobile.Client.Core.Models.Resources
{
    public class ResourceVersion
    {
        public string Filename { get; set; }

        public ResourceVersion()
        {
        }
    }
}
