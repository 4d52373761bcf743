/*
 * User profile fields shared by the full user model and the update request: names, an optional
 * birthday, a phone number, a marketing opt-in and a return address.
 */
using System;
using Newtonsoft.Json;

namespace Postcard.Mobile.Api.BindingModels
{
    public class UserInfosBaseBindingModel
    {
        public string FirstName { get; set; }

        public string LastName { get; set; }

        public DateTime? Birthday { get; set; }

        public string PhoneNumber { get; set; }
        
        /// <summary>
        /// Serialized under the key OptIn rather than the property name OptinMarketing.
        /// </summary>
        [JsonProperty(PropertyName = "OptIn")]
        public bool OptinMarketing { get; set; }

        public ReturnAddressBindingModel ReturnAddress { get; set; }
    }
}
