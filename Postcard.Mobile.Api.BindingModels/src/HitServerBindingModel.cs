/*
 * Device hit record sent inside CreateCardBindingModel. Attributes fix its camelCase JSON keys,
 * and it carries the old and new phone ids, the app version, the platform and the advertising id.
 */
using Newtonsoft.Json;

namespace Postcard.Mobile.Api.BindingModels
{
    public class HitServerBindingModel
    {
        [JsonProperty(PropertyName = "phoneId")]
        public string PhoneId { get; set; }

        [JsonProperty(PropertyName = "newPhoneId")]
        public string NewPhoneId { get; set; }

        [JsonProperty(PropertyName = "version")]
        public string Version { get; set; }

        [JsonProperty(PropertyName = "platform")]
        public string Platform { get; set; }

        [JsonProperty(PropertyName = "advertisingId")]
        public string AdvertisingId { get; set; }

        /// <summary>
        /// The log text labels AdvertisingId as Idfa, which differs from both the property name and
        /// its JSON key advertisingId.
        /// </summary>
        public override string ToString()
        {
            return $"[HitServerBindingModel: PhoneId={PhoneId}, NewPhoneId={NewPhoneId}, Version={Version}, Platform={Platform}, Idfa={AdvertisingId}]";
        }
    }
}
