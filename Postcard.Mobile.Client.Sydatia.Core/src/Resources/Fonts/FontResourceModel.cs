/*
 * A named font and the list of size variants it offers.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Resources.Fonts;

public class FontResourceModel
{
    public string Name { get; set; } = null!;
    public List<FontPropertiesResourceModel> Sizes { get; set; } = new();
}
