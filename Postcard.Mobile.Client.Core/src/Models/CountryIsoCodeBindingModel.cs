/*
 * Maps a JSON object whose CountryCodes array Json.NET reads into IsoCodes.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Postcard.Mobile.Client.Core.Models
{
    public class CountryIsoCodeBindingModel
    {
        [JsonProperty(PropertyName = "CountryCodes")]
        public List<string> IsoCodes { get; set; }
    }
}
