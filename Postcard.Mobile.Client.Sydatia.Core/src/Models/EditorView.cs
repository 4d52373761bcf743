/*
 * Rectangle model read from JSON keys x, y, width and height. It adds derived right and bottom
 * edges and a conversion to RectangleF.
 */
using System.Drawing;
using Newtonsoft.Json;


namespace Postcard.Mobile.Client.Sydatia.Core.Models;

public class EditorView
{
    [JsonProperty(PropertyName = "x")]
    public float Left { get; set; }

    [JsonProperty(PropertyName = "y")]
    public float Top { get; set; }

    [JsonProperty(PropertyName = "width")]
    public float Width { get; set; }

    [JsonProperty(PropertyName = "height")]
    public float Height { get; set; }

    /// <summary>
    /// Right and Bottom are computed on each read and marked JsonIgnore, so they are never
    /// serialized; Left 0.1 with Width 0.5 gives Right 0.6.
    /// </summary>
    [JsonIgnore]
    public float Right => Left + Width;

    [JsonIgnore]
    public float Bottom => Top + Height;
}

public static class EditorViewExtension
{
    public static RectangleF ToNormalizedRectF(this EditorView editorView)
    {
        return new RectangleF(editorView.Left, editorView.Top, editorView.Width, editorView.Height);
    }
}
