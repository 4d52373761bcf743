/*
 * Binds a JSON "Countries" string array to a list of the same name.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Postcard.Mobile.Client.Sydatia.Core.Models;

public class CountryImportBindingModel
{
    [JsonProperty(PropertyName = "Countries")]
    public List<string> Countries { get; set; }
}
