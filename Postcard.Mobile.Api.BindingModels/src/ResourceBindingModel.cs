/*
 * One resource entry, holding an image string and a thumbnail string.
 */
namespace Postcard.Mobile.Api.BindingModels
{
    public class ResourceBindingModel
    {
        public string Image { get; set; }
        public string Thumbnail { get; set; }
    }
}
