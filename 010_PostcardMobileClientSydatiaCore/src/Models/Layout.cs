using System.Collections.Generic;
using Newtonsoft.Json;
using Postcard.Mobile.Api.BindingModels.DesignCard;
using Postcard.Mobile.Api.BindingModels.DesignCard.ImageFilter;


namespace Postcard.Mobile.Client.Sydatia.Core.Models;

public class Layout
{
    [JsonProperty(PropertyName = "id")]
    public int Id { get; set; }

    [JsonProperty(PropertyName = "name")]
    public string Name { get; set; }

    [JsonProperty(PropertyName = "editorViews")]
    public List<EditorView> EditorViews { get; set; }
}
