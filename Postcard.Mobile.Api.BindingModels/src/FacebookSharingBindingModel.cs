/*
 * Request body whose seven string properties are written with fixed lowercase JSON keys such as
 * orderid, phoneid and newphoneid, so the C# property names can change without changing the wire
 * format.
 */
using Newtonsoft.Json;

namespace Postcard.Mobile.Api.BindingModels
{
    public class FacebookSharingBindingModel
    {
        [JsonProperty(PropertyName = "orderid")]
        public string OrderId { get; set; }

        [JsonProperty(PropertyName = "phoneid")]
        public string PhoneId { get; set; }

        [JsonProperty(PropertyName = "newphoneid")]
        public string NewPhoneId { get; set; }

        [JsonProperty(PropertyName = "password")]
        public string Password { get; set; }

        /// <summary>
        /// Here the C# name repeats the wire spelling fb_token; renaming the property leaves the
        /// JSON key unchanged, because the attribute fixes that key.
        /// </summary>
        [JsonProperty(PropertyName = "fb_token")]
        public string fb_token { get; set; }

        [JsonProperty(PropertyName = "title")]
        public string Title { get; set; }

        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }
    }
}
