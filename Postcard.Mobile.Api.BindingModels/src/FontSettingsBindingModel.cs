/*
 * Holds a font name, a colour string and a size; Size is a byte, so it ranges from 0 to 255.
 */
namespace Postcard.Mobile.Api.BindingModels
{
    public class FontSettingsBindingModel
    {
        public string Name { get; set; }
        public string Color { get; set; }
        public byte Size { get; set; }
    }
}
