/*
 * Per-size text limits for a font: size name, characters per line, line count.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Resources.Fonts;

public class FontPropertiesResourceModel
{
    public string Name { get; set; } = null!;
    public int MaxCharsPerLines { get; set; }
    public int MaxLines { get; set; }
}
