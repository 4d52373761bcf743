/*
 * JSON model of a layout, holding an id, a name and its editor views, mapped to lower-camel JSON
 * names through Newtonsoft attributes.
 */
using System.Collections.Generic;
using Newtonsoft.Json;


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
