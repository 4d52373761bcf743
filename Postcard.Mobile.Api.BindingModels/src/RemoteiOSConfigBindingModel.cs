/*
 * iOS section of the remote app config; unlike the Android section, it has only version strings
 * and no numeric version codes.
 */
using Newtonsoft.Json;

namespace Postcard.Mobile.Api.BindingModels
{
    public class RemoteiOSConfigBindingModel
    {
        public RemoteiOSConfigBindingModel()
        {
        }

        [JsonProperty(PropertyName = "version")]
        public string Version { get; set; }

        [JsonProperty(PropertyName = "required_version")]
        public string RequiredVersion { get; set; }
    }
}
