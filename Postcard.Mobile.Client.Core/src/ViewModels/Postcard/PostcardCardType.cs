/*
 * Card kinds; MultiPhoto is zero, so an unset value means MultiPhoto.
 */
namespace Postcard.Mobile.Client.Core.ViewModels.Postcard
{
    public enum PostcardCardType
    {
        MultiPhoto,
        Photo
    }
}
