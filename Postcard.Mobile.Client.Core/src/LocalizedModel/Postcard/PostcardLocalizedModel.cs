/*
 * Groups the texts for the postcard editing screens as read-only properties: photo and video
 * picking, customization, recto and verso, message, address and sending. Each getter reads a
 * member of L on every access and stores nothing. The class therefore holds no state, and any two
 * instances return the same values. Several properties use shared keys instead of postcard keys,
 * so editing those keys also changes text on other screens.
 */
namespace Postcard.Mobile.Client.Core.LocalizedModel.Postcard
{
    public class PostcardLocalizedModel
    {
        public string AddPhoto =>
            L.postcard_add_photo;

        public string AddVideo =>
            L.postcard_add_video;

        public string ChangeVideo =>
            L.postcard_change_video;

        public string CustomizationCard =>
            L.customization_card;

        public string ChangePicture =>
            L.customization_change_picture;

        public string RotatePicture =>
            L.customization_rotate_picture;

        public string Filter =>
            L.customization_filter;

        public string Recto =>
            L.postcard_recto;

        public string Verso =>
            L.postcard_verso;

        public string NextStep =>
            L.postcard_next_step;

        public string PreviousStep =>
            L.postcard_previous_step;

        public string Photo =>
            L.postcard_photo;

        public string Video =>
            L.postcard_video;

        public string AddMessageLabel =>
            L.postcard_add_message_button;

        public string ModifyMessageLabel =>
            L.postcard_modify_message_button;

        public string ModifyAddressLabel =>
            L.postcard_modify_address_button;

        public string AddAddressLabel =>
            L.postcard_add_address_button;

        public string CustomizationLabel =>
            L.postcard_customization_button;

        public string Send =>
            L.postcard_send_button;

        public string Layout =>
            L.postcard_layout;

        public string TakePicture =>
            L.postcard_take_picture;

        public string TakeVideo =>
            L.postcard_take_video;

        public string LibraryVideo =>
            L.postcard_library_video;

        public string PlayVideo =>
            L.postcard_play_video;

        public string Library =>
            L.postcard_library;

        /// <summary>
        /// The key for this message sits among the postcard keys, even though it covers downloading
        /// a photo before use.
        /// </summary>
        public string DownloadFromICloudAlertMessage =>
            L.postcard_download_photo_from_icloud_alert_message;
        
        public string ResendLoadingMessage =>
            L.postcard_resend_loading_message;

        /// <summary>
        /// Reads a recipient address key, not a postcard key, so it shares its text with the
        /// recipient address wording.
        /// </summary>
        public string Box => L.recipient_address_box;

        public string Others => L.postcard_recto_others;

        /// <summary>
        /// Settings, Close and Cancel read the general mp_general keys, so they match the same
        /// words used elsewhere.
        /// </summary>
        public string Settings => L.mp_general_settings;

        public string Close => L.mp_general_close;

        public string Cancel => L.mp_general_cancel;

        /// <summary>
        /// This text comes from the exception keys rather than the postcard ones.
        /// </summary>
        public string PhotoGaleryAccessDenied => L.exception_photo_galery_access_denied;

        public string OverlayTitle => L.customization_overlay;

        public string TextTitle => L.customization_text;

        public string StickersTitle => L.customization_stickers;

        public string ChangeOrDeleteVideoAlertTitle => L.postcard_change_or_delete_video_alert_title;

        public string ChangeOrDeleteVideoAlertDeleteButton => L.postcard_change_or_delete_video_alert_delete_button;

        public string ChangeOrDeleteVideoAlertChangeButton => L.postcard_change_or_delete_video_alert_change_button;

        /// <summary>
        /// Returns the same general cancel text as Cancel. The two stay identical unless this
        /// getter is pointed at another key.
        /// </summary>
        public string ChangeOrDeleteVideoAlertCancelButton => L.mp_general_cancel;
    }
}
