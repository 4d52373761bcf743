/*
 * Carries a single access token, read from and written to JSON under the key access_token.
 */
using Newtonsoft.Json;

namespace Postcard.Mobile.Api.BindingModels
{
    public class AccessTokenBindingModel
    {
        [JsonProperty(PropertyName = "access_token")]
        public string AccessToken { get; set; }
    }
}
