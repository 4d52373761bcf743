/*
 * Full user record: the base profile fields plus id, version, email, language, confirmation flag,
 * acceptance state and credits.
 */
using System;
using Newtonsoft.Json;

namespace Postcard.Mobile.Api.BindingModels
{
    public class UserInfosBindingModel : UserInfosBaseBindingModel
    {
        public int Id { get; set; }

        public int Version { get; set; }

        public string Email { get; set; }

        public string Language { get; set; }

        public bool Confirmed { get; set; }

        public CGUBindingModel GCU { get; set; }

        /// <summary>
        /// The JSON key NbCredits maps to a float, so a fractional count such as 2.5 is kept.
        /// </summary>
        [JsonProperty(PropertyName = "NbCredits")]
        public float Credits { get; set; }

        /// <summary>
        /// The log text leaves out birthday and phone number, but it nests the whole return
        /// address, which includes first and last names.
        /// </summary>
        public override string ToString()
        {
            return $"[UserInfosBindingModel: Id={Id},Credits={Credits}, Email={Email}, Language={Language}, Confirmed={Confirmed}, ReturnAddress={ReturnAddress}]";
        }
    }
}
