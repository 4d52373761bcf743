/*
 * Tags for the alert dialogs, covering cases such as no internet connection, upload errors and
 * account deletion.
 */
namespace Postcard.Mobile.Client.Sydatia.Android.Helpers.Dialog;

public enum AlertPostcardDialogTags
{
    FeatureNotAvailable,
    NoInternetConnection,
    AddressNotRecognized,
    DeleteMyAccount,
    UploadError,
    BackPressed,
    ProposeToAddVideo,
    NoImageSource,
    RedirectToSettings
}
