/*
 * Update request that carries only the inherited base profile fields, without id, email or
 * credits.
 */
using Newtonsoft.Json;

namespace Postcard.Mobile.Api.BindingModels
{
    public class UserInfosUpdateBindingModel : UserInfosBaseBindingModel
    {
    }
}
