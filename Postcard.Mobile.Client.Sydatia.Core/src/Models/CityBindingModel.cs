/*
 * Maps a JSON "BelgiumPostalCodes" string array onto the Cities list when deserialized.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Postcard.Mobile.Client.Sydatia.Core.Models;

public class CityBindingModel
{
    [JsonProperty(PropertyName = "BelgiumPostalCodes")]
    public List<string> Cities { get; set; }
}
