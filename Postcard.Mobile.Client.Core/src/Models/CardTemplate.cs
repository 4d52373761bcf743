using System.Collections.Generic;
using Newtonsoft.Json;

namespace Postcard.Mobile.Client.Core.Models;

/// <summary>
/// Card layouts classes.
/// </summary>
public class CardTemplate
{
    [JsonProperty(PropertyName = "templates")]
    public List<Layout> Templates { get; set; }
}

public class Layout
{
    [JsonProperty(PropertyName = "id")]
    public int Id { get; set; }

    [JsonProperty(PropertyName = "name")]
    public string Name { get; set; }

    [JsonProperty(PropertyName = "editorViews")]
    public List<EditorView> EditorViews { get; set; }
}

public class EditorView
{
    /// <summary>
    /// Gets or sets the X coordinate.
    /// </summary>
    [JsonProperty(PropertyName = "x")]
    public float Left { get; set; }

    /// <summary>
    /// Gets or sets the Y coordinate.
    /// </summary>
    [JsonProperty(PropertyName = "y")]
    public float Top { get; set; }

    /// <summary>
    /// Gets or sets the width;
    /// </summary>
    [JsonProperty(PropertyName = "width")]
    public float Width { get; set; }

    /// <summary>
    /// Gets or sets the height.
    /// </summary>
    [JsonProperty(PropertyName = "height")]
    public float Height { get; set; }

    /// <summary>
    /// Gets the right.
    /// </summary>
    [JsonIgnore]
    public float Right
    {
        get { return this.Left + this.Width; }
    }

    /// <summary>
    /// Gets the bottom.
    /// </summary>
    [JsonIgnore]
    public float Bottom
    {
        get { return this.Top + this.Height; }
    }
}
