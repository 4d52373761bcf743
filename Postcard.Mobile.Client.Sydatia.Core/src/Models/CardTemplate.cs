/*
 * Deserialization target whose JSON "templates" array fills a list of Layout objects.
 */
using System.Collections.Generic;
using Newtonsoft.Json;


namespace Postcard.Mobile.Client.Sydatia.Core.Models;

public class CardTemplate
{
    [JsonProperty(PropertyName = "templates")]
    public List<Layout> Templates { get; set; }
}
