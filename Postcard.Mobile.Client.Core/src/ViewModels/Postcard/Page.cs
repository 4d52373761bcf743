/*
 * Two faces of a postcard; Recto is zero, the default value.
 */
namespace Postcard.Mobile.Client.Core.ViewModels.Postcard
{
    public enum Page
    {
        Recto,
        Verso
    }
}
