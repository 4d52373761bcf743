
/*
 * Gathers the title, message and button strings for the app's alert dialogs: missing picture or
 * recipient, credit transfers, connectivity, video limits, credentials, send pricing, account
 * deletion and CGU updates. It also covers profile updates, layout changes, address validation,
 * permission denials, overlay and sticker loading, upcoming features, adding a video and password
 * recovery. Most alerts come as a Title and Message pair read from L. Each getter reads L on every
 * access, so no text is cached here.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Alert
{
    public class AlertLocalizedModel
    {
        /// <summary>
        /// Title and message pairs below share a prefix so a dialog can bind both from one model.
        /// </summary>
        public string NoPictureTitle => L.alert_no_picture_title;
        public string NoPictureMessage => L.alert_no_picture_message;
        public string NoRecipientTitle => L.alert_no_recipient_title;
        public string NoRecipientMessage => L.alert_no_recipient_message;
        public string TransferCreditsSuccessTitle => L.credits_transfer_alert_success_title;
        public string TransferCreditsSuccessMessage => L.credits_transfer_alert_success_message;
        public string TransferCreditsFailureTitle => L.credits_transfer_alert_failure_title;
        public string TransferCreditsFailureMessage => L.credits_transfer_alert_failure_message;
        /// <summary>
        /// Used when the device is offline.
        /// </summary>
        public string NoConnectionTitle => L.alert_no_connection_title;
        public string NoConnectionMessage => L.alert_no_connection_message;
        public string VideoTooLongTitle => L.alert_video_too_long_title;
        public string VideoTooLongMessage => L.alert_video_too_long_message;
        public string VideoTrimingErrorTitle => L.alert_video_triming_error_title;
        public string VideoTrimingErrorMessage => L.alert_video_triming_error_message;
        public string WrongCredentialsTitle => L.alert_wrong_credentials_title;
        public string WrongCredentialsMessage => L.alert_wrong_credentials_message;
        /// <summary>
        /// The credits_sending strings split into Belgian and foreign sending costs by card kind;
        /// the prior-card variant exists only for Belgium.
        /// </summary>
        public string SendingBelgium => L.credits_sending_belgium;
        public string SendingPhotoCardBelgium => L.credits_sending_photo_card_belgium;
        public string SendingVideoCardBelgium => L.credits_sending_video_card_belgium;
        public string SendingPriorCardBelgium => L.credits_sending_prior_card_belgium;
        public string SendingForeign => L.credits_sending_foreign;
        public string SendingPhotoCardForeign => L.credits_sending_photo_card_foreign;
        public string SendingVideoCardForeign => L.credits_sending_video_card_foreign;
        /// <summary>
        /// Confirmation texts shown before an account is deleted.
        /// </summary>
        public string DeleteMyAccountAlertTitle => L.settings_delete_my_account_alert_title;
        public string DeleteMyAccountAlertMessage => L.settings_delete_my_account_alert_message;
        /// <summary>
        /// The labels from here to ChangeAccount read general mp keys shared with other models,
        /// such as the Cancel and Close of the customization model.
        /// </summary>
        public string PayAttention => L.mp_general_pay_attention;
        public string Close => L.mp_general_close;
        public string No => L.mp_no;
        public string Yes => L.mp_yes;
        public string Ok => L.mp_general_ok;
        public string Continue => L.mp_general_continue;
        public string Cancel => L.mp_general_cancel;
        public string Retry => L.mp_general_retry;
        public string Consult => L.mp_general_consult;
        public string Settings => L.mp_general_settings;
        public string DeleteMyAccount => L.mp_general_delete_my_account;
        public string ChangeAccount => L.mp_general_change_account;
        /// <summary>
        /// Reads a register key, so it matches the text used during registration.
        /// </summary>
        public string AddReturnAddress => L.register_add_return_address;
        public string SaveCardTitle => L.alert_save_card_title;
        public string SaveCardMessage => L.alert_save_card_message;
        /// <summary>
        /// Reads the same key as ExceptionLocalizedModel.CguUpdatedAlertMessage, so both always
        /// show identical text.
        /// </summary>
        public string CguUpdatedAlertMessage => L.account_alert_cgu_updated;
        public string CguTitle => L.settings_cgu;
        /// <summary>
        /// Asks the user to update a profile that is incomplete.
        /// </summary>
        public string NeedUpdateProfileAlertTitle => L.account_alert_need_update_profile_title;
        public string NeedUpdateProfileAlertMessage => L.account_alert_need_update_profile_message;
        /// <summary>
        /// Warns before the card layout is changed.
        /// </summary>
        public string ChangeLayoutTitle => L.alert_change_layout_title;
        public string ChangeLayoutMessage => L.alert_change_layout_message;
        public string AddressValidationErrorTitle => L.address_validation_error_alert_title;
        /// <summary>
        /// Duplicates AddressValidationLocalizedModel.AddressValidationNotRecognizedMessage by
        /// reading the same key.
        /// </summary>
        public string AddressValidationNotRecognizedMessage => L.exception_validation_address_not_recognized;
        /// <summary>
        /// The next four strings cover gallery, camera and phonebook access denials and a shared
        /// permission title.
        /// </summary>
        public string PhotoGaleryDeniedMessage => L.exception_photo_galery_access_denied;
        public string PhotoCameraDeniedMessage => L.exception_camera_access_denied;
        public string ExceptionPhonebookDenied => L.exception_phonebook_denied;
        public string ExceptionPermissionGeneralTitle => L.exception_permission_general_title;
        public string NoOverlayFoundTitle => L.alert_no_overlay_found_title;
        public string NoOverlayFoundMessage => L.alert_no_overlay_found_message;
        /// <summary>
        /// These overlay and sticker pairs apply only when there is no connection and nothing has
        /// been cached to fall back on.
        /// </summary>
        public string NoOverlayConnectionWithoutCacheAlertTitle => L.alert_no_overlay_no_connection_without_cache_title;
        public string NoOverlayConnectionWithoutCacheAlertMessage => L.alert_no_overlay_no_connection_without_cache_message;
        public string NoStickerConnectionWithoutCacheAlertTitle => L.alert_no_sticker_no_connection_without_cache_title;
        public string NoStickerConnectionWithoutCacheAlertMessage => L.alert_no_sticker_no_connection_without_cache_message;
        /// <summary>
        /// Placeholder alert for features that are not available yet.
        /// </summary>
        public string FeatureAvailableSoonTitle => L.alert_feature_available_soon_title;
        public string FeatureAvailableSoonMessage => L.alert_feature_available_soon_message;
        /// <summary>
        /// Offers to add a video; the Credits variant gives the message with the credit cost, and
        /// the Yes and No buttons have their own labels here.
        /// </summary>
        public string ProposeToAddVideoTitle => L.alert_propose_to_add_video_title;
        public string ProposeToAddVideoMessage => L.alert_propose_to_add_video_message;
        public string ProposeToAddVideoMessageCredits => L.alert_propose_to_add_video_message_credit;
        public string ProposeToAddVideoYesBtn => L.alert_propose_to_add_video_yes_btn;
        public string ProposeToAddVideoNoBtn => L.alert_propose_to_add_video_no_btn;
        /// <summary>
        /// Success and failure pairs for the password recovery request.
        /// </summary>
        public string PasswordRecoverySuccessTitle => L.alert_password_recovery_success_title;
        public string PasswordRecoverySuccessMessage => L.alert_password_recovery_success_message;
        public string PasswordRecoveryFailureTitle => L.alert_password_recovery_failure_title;
        public string PasswordRecoveryFailureMessage => L.alert_password_recovery_failure_message;
    }
}
