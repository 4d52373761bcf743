/*
 * Holds a picture's height, width and source string, as one entry of
 * FacebookPicturesBindingModel.Pictures.
 */
namespace Postcard.Mobile.Api.BindingModels
{
    public class FacebookPictureItemBindingModel
    {
        public int Height { get; set; }

        public int Width { get; set; }

        public string Source { get; set; }
    }
}
