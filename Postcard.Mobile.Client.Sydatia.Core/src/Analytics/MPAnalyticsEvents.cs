/*
 * Defines the analytics vocabulary as string constants in three nested static classes: Events
 * holds event names, Param holds parameter keys, and Value holds parameter values. Every string in
 * Events and Param starts with "mp_", while the strings in Value are plain words. Each member is a
 * read-only static property that returns its literal, so editing a literal changes what gets
 * reported under that name. Because they are properties rather than const fields, these names
 * cannot be used as switch case labels or as attribute arguments.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Analytics;


public static class MPAnalyticsEvents
{
    /// <summary>
    /// Event names, sent as the name of the reported event itself.
    /// </summary>
    public static class Events
    {
        /// <summary>
        /// Each property returns the same literal on every read; no instance or state is involved.
        /// </summary>
        public static string CreateCard => "mp_create_card";
        public static string CreateCardFromRecentContact => "mp_create_card_from_recent_contact";
        public static string OpenLocalNotification => "mp_open_local_notification";
        public static string AddCardText => "mp_add_card_text";
        public static string CardReadyToSend => "mp_card_ready_to_send";
        public static string CustomizationChoose => "mp_customization_choose";
        public static string ImagePicked => "mp_image_picked";
        public static string RecipientPicked => "mp_recipient_picked";
        public static string ReturnAddress => "mp_return_address";
        public static string TemplateChoose => "mp_template_choose";
        public static string UploadCanceled => "mp_upload_canceled";
        public static string VideoPicked => "mp_video_picked";
        public static string CardsSent => "mp_cards_sent";
        public static string CardsSentRefused => "mp_cards_sent_refused";
        public static string CardsSentCanceled => "mp_cards_sent_canceled";
        public static string CardsSentUnknown => "mp_cards_sent_unknown";
        public static string DisplayCredits => "mp_display_credits";
        public static string Settings => "mp_settings";
        public static string TransferCredits => "mp_transfer_credits";
        public static string SocialSharing => "mp_social_sharing";
        public static string FAQ => "mp_faq";
        public static string Login => "mp_login";
        public static string SignUp => "mp_signup";

        // CREDIT RELATED ###
        static string CardUsedCredits => "mp_card_used_credits";
        static string AppliedPromocode => "mp_applied_promocode";
        static string CardPaymentAccepted => "mp_card_payment_accepted";
        static string CardPaymentBegin => "mp_card_payment_begin";
        static string TopupChoseBundle => "mp_topup_chose_bundle";
        static string TopupPaymentAccepted => "mp_topup_payment_accepted";
        static string TopupPaymentBegin => "mp_topup_payment_begin";
        static string TopupPaymentCancelled => "mp_topup_payment_cancelled";
    }

    /// <summary>
    /// Keys that name the data attached to an event, as opposed to the event name itself.
    /// </summary>
    public static class Param
    {
        public static string HasVideo => "mp_send_card_has_video";
        public static string FromPopup => "mp_send_card_from_popup";
        public static string LocalNotificationType => "mp_local_notification_type";
        public static string PostcardType => "mp_postcard_type";
        public static string TemplateChoice => "mp_template_choice";
        public static string CustomizationSelected => "mp_customization_selected";
        public static string ImageSourceSelected => "mp_image_source_selected";
        public static string CardTextLenght => "mp_card_text_lenght";


        // CREDIT RELATED ###
        public static string BuyCreditsContentType => "mp_buy_credits_content_type";
        public static string BuyCreditsContentId => "mp_buy_credits_content_id";
        public static string BuyCreditsCustomersId => "mp_buy_credits_customers_id";
        public static string SocialSharingName => "mp_social_sharing_name";
    }

    /// <summary>
    /// Values are case-sensitive text as written: the return-address entries are upper case, and
    /// the others are capitalised words.
    /// </summary>
    public static class Value
    {
        public static string LocalNotificationTypeBirthday => "Birthday";
        public static string CustomizationFilter => "Filter";
        public static string CustomizationText => "Text";
        public static string CustomizationStickers => "Stickers";
        public static string CustomizationOverlay => "Overlay";
        /// <summary>
        /// The same "Facebook" text is returned here and by SocialSharingFacebook, so a consumer
        /// can tell the two apart only by the key the value is sent under.
        /// </summary>
        public static string ImageSourceSelectedFacebook => "Facebook";
        public static string ImageSourceSelectedCamera => "Camera";
        public static string ImageSourceSelectedLibrary => "Library";
        public static string SelectedSourceAddressBook => "AddressBook";
        public static string RecipientSelectedSourceManual => "Manual";
        public static string RecipientSelectedSourceRecent => "RecentAddresses";
        public static string SocialSharingFacebook => "Facebook";
        public static string SocialSharingTwitter => "Twitter";
        /// <summary>
        /// YES, NO, CANCELED and SAVED are separate strings, so a consumer receives four distinct
        /// outcomes rather than a true/false flag.
        /// </summary>
        public static string ReturnAddressYes => "YES";
        public static string ReturnAddressNo => "NO";
        public static string ReturnAddressCancled => "CANCELED";
        public static string ReturnAddressSaved => "SAVED";
    }
}
