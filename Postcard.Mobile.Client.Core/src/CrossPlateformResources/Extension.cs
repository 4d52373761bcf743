/*
 * Members are spelled in lower case, so ToString gives json, xml, sqlite or zip.
 */
namespace Postcard.Mobile.Client.Core.CrossPlateformResources
{
    #region Nested types

    public enum Extension
    {
        json,
        xml,
        sqlite,
        zip
    }

    #endregion
}
