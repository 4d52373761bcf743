/*
 * Shape of one consent as deserialized from JSON: the level is a plain integer, the opt-in flag is
 * UserSelection, and the application name is read from the appName key.
 */
using Quaritro.Ping.SydaTia.Resources.Users.Enum;
using Newtonsoft.Json;

namespace Quaritro.Ping.SydaTia.Resources.Users.BindingModels
{
    internal class GlobalConsentBindingModel
    {
        public int ConsentLevel { get; set; }
        public bool UserSelection { get; set; }
        [JsonProperty(PropertyName = "appName")]
        public string ApplicationName { get; set; }
        public DateTime LastUpdatedOn { get; set; }
    }
}
