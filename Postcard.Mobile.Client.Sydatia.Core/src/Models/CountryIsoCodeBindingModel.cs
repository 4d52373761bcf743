/*
 * Maps a JSON "CountryCodes" string array onto the IsoCodes list during deserialization.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Postcard.Mobile.Client.Sydatia.Core.Models;

public class CountryIsoCodeBindingModel
{
    [JsonProperty(PropertyName = "CountryCodes")]
    public List<string> IsoCodes { get; set; }
}
