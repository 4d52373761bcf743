/*
 * Holds one file name for a resource version entry.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Models.Resources
{
    public class ResourceVersion
    {
        public string Filename { get; set; }
    }
}
