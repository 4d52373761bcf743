using System.Collections.Generic;
using Newtonsoft.Json;
using Postcard.Mobile.Api.BindingModels.DesignCard;


namespace Postcard.Mobile.Client.Sydatia.Core.Models;

public class CardTemplate
{
    [JsonProperty(PropertyName = "templates")]
    public List<Layout> Templates { get; set; }
}
