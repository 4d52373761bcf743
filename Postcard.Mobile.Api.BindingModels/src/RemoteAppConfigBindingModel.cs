/*
 * Root of the remote app config document. It nests the iOS and Android sections and adds a basket
 * reminder value, two card prices and a file version, all read from snake_case keys.
 */
using Newtonsoft.Json;

namespace Postcard.Mobile.Api.BindingModels
{
    public class RemoteAppConfigBindingModel
    {
        public RemoteAppConfigBindingModel()
        {
        }

        [JsonProperty(PropertyName = "ios")]
        public RemoteiOSConfigBindingModel iOS { get; set; }

        [JsonProperty(PropertyName = "android")]
        public RemoteAndroidConfigBindingModel Android { get; set; }

        [JsonProperty(PropertyName = "basket_reminder")]
        public int BasketReminder { get; set; }

        /// <summary>
        /// Prices are doubles, so a value like 1.15 is held in binary floating point and may not be
        /// exact.
        /// </summary>
        [JsonProperty(PropertyName = "card_price")]
        public double CardPrice { get; set; }

        [JsonProperty(PropertyName = "card_abroad_price")]
        public double CardAbroadPrice { get; set; }

        [JsonProperty(PropertyName = "file_version")]
        public int FileVersion { get; set; }
    }
}
