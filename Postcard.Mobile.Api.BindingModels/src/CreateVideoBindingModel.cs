/*
 * Video creation request that reuses VideoBaseBindingModel's file name, duration and size
 * unchanged.
 */
namespace Postcard.Mobile.Api.BindingModels
{
    public class CreateVideoBindingModel : VideoBaseBindingModel
    {
    }
}
