/*
 * Font name, size and color, stored inline with the owning card.
 */
namespace Postcard.Mobile.Data.Entities.Owned
{
    [Microsoft.EntityFrameworkCore.Owned]
    public class FontSettings
    {
        public string? Name { get; set; }
        public int Size { get; set; }
        public int Color { get; set; }
    }
}
