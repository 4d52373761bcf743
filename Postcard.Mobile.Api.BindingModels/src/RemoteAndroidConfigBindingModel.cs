/*
 * Android section of the remote app config. It maps snake_case JSON keys onto a version string, an
 * int version code, and a required version string and code.
 */
using Newtonsoft.Json;

namespace Postcard.Mobile.Api.BindingModels
{
    public class RemoteAndroidConfigBindingModel
    {
        public RemoteAndroidConfigBindingModel()
        {
        }

        [JsonProperty(PropertyName = "version")]
        public string Version { get; set; }

        /// <summary>
        /// When this key is missing from the JSON, the int code keeps its default value of 0.
        /// </summary>
        [JsonProperty(PropertyName = "version_code")]
        public int VersionCode { get; set; }

        [JsonProperty(PropertyName = "required_version")]
        public string RequiredVersion { get; set; }

        [JsonProperty(PropertyName = "required_version_code")]
        public int RequiredVersionCode { get; set; }
    }
}
