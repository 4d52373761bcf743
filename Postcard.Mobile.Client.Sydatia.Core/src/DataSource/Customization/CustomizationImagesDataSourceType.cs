/*
 * Tells a drawer image source request whether it serves filters or other customizations.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.DataSource.Customization
{
    public enum CustomizationImagesDataSourceType
    {
        Filter,
        Others
    }
}
