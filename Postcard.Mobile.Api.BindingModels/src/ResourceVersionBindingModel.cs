/*
 * Holds one file name and serves as the value type of ResourceVersionsBindingModel.Versions.
 */
namespace Postcard.Mobile.Api.BindingModels
{
    public class ResourceVersionBindingModel
    {
        public string Filename { get; set; }
    }
}
