namespace Postcard.Mobile.Client {
    using System;
    
    
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class LocalizedStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LocalizedStrings() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.Equals(null, resourceMan)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Postcard.Mobile.Client.LocalizedStrings", typeof(LocalizedStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string language {
            get {
                return ResourceManager.GetString("language", resourceCulture);
            }
        }
        
        public static string language_fr {
            get {
                return ResourceManager.GetString("language_fr", resourceCulture);
            }
        }
        
        public static string language_en {
            get {
                return ResourceManager.GetString("language_en", resourceCulture);
            }
        }
        
        public static string language_nl {
            get {
                return ResourceManager.GetString("language_nl", resourceCulture);
            }
        }
        
        public static string language_label {
            get {
                return ResourceManager.GetString("language_label", resourceCulture);
            }
        }
        
        public static string mp_general_ok {
            get {
                return ResourceManager.GetString("mp_general_ok", resourceCulture);
            }
        }
        
        public static string mp_general_cancel {
            get {
                return ResourceManager.GetString("mp_general_cancel", resourceCulture);
            }
        }
        
        public static string mp_general_retry {
            get {
                return ResourceManager.GetString("mp_general_retry", resourceCulture);
            }
        }
        
        public static string mp_general_change_account {
            get {
                return ResourceManager.GetString("mp_general_change_account", resourceCulture);
            }
        }
        
        public static string mp_general_no_internet_title {
            get {
                return ResourceManager.GetString("mp_general_no_internet_title", resourceCulture);
            }
        }
        
        public static string mp_general_no_internet_message {
            get {
                return ResourceManager.GetString("mp_general_no_internet_message", resourceCulture);
            }
        }
        
        public static string mp_general_network_error {
            get {
                return ResourceManager.GetString("mp_general_network_error", resourceCulture);
            }
        }
        
        public static string mp_back {
            get {
                return ResourceManager.GetString("mp_back", resourceCulture);
            }
        }
        
        public static string mp_no {
            get {
                return ResourceManager.GetString("mp_no", resourceCulture);
            }
        }
        
        public static string mp_yes {
            get {
                return ResourceManager.GetString("mp_yes", resourceCulture);
            }
        }
        
        public static string mp_send {
            get {
                return ResourceManager.GetString("mp_send", resourceCulture);
            }
        }
        
        public static string mp_finish {
            get {
                return ResourceManager.GetString("mp_finish", resourceCulture);
            }
        }
        
        public static string mp_general_close {
            get {
                return ResourceManager.GetString("mp_general_close", resourceCulture);
            }
        }
        
        public static string mp_general_pay_attention {
            get {
                return ResourceManager.GetString("mp_general_pay_attention", resourceCulture);
            }
        }
        
        public static string mp_general_help {
            get {
                return ResourceManager.GetString("mp_general_help", resourceCulture);
            }
        }
        
        public static string mp_general_save {
            get {
                return ResourceManager.GetString("mp_general_save", resourceCulture);
            }
        }
        
        public static string mp_general_continue {
            get {
                return ResourceManager.GetString("mp_general_continue", resourceCulture);
            }
        }
        
        public static string mp_general_consult {
            get {
                return ResourceManager.GetString("mp_general_consult", resourceCulture);
            }
        }
        
        public static string mp_general_no_internet_connection {
            get {
                return ResourceManager.GetString("mp_general_no_internet_connection", resourceCulture);
            }
        }
        
        public static string mp_general_loading {
            get {
                return ResourceManager.GetString("mp_general_loading", resourceCulture);
            }
        }
        
        public static string mp_general_settings {
            get {
                return ResourceManager.GetString("mp_general_settings", resourceCulture);
            }
        }
        
        public static string mp_general_accept {
            get {
                return ResourceManager.GetString("mp_general_accept", resourceCulture);
            }
        }
        
        public static string mp_general_refuse {
            get {
                return ResourceManager.GetString("mp_general_refuse", resourceCulture);
            }
        }
        
        public static string mp_general_delete {
            get {
                return ResourceManager.GetString("mp_general_delete", resourceCulture);
            }
        }
        
        public static string mp_general_error {
            get {
                return ResourceManager.GetString("mp_general_error", resourceCulture);
            }
        }
        
        public static string mp_general_delete_my_account {
            get {
                return ResourceManager.GetString("mp_general_delete_my_account", resourceCulture);
            }
        }
        
        public static string splash_skip {
            get {
                return ResourceManager.GetString("splash_skip", resourceCulture);
            }
        }
        
        public static string splash_text_line_one_0 {
            get {
                return ResourceManager.GetString("splash_text_line_one_0", resourceCulture);
            }
        }
        
        public static string splash_text_line_one_1 {
            get {
                return ResourceManager.GetString("splash_text_line_one_1", resourceCulture);
            }
        }
        
        public static string splash_text_line_one_2 {
            get {
                return ResourceManager.GetString("splash_text_line_one_2", resourceCulture);
            }
        }
        
        public static string splash_text_line_one_3 {
            get {
                return ResourceManager.GetString("splash_text_line_one_3", resourceCulture);
            }
        }
        
        public static string signin_title {
            get {
                return ResourceManager.GetString("signin_title", resourceCulture);
            }
        }
        
        public static string signin_email_field_placeholder {
            get {
                return ResourceManager.GetString("signin_email_field_placeholder", resourceCulture);
            }
        }
        
        public static string signin_firstname_field_placeholder {
            get {
                return ResourceManager.GetString("signin_firstname_field_placeholder", resourceCulture);
            }
        }
        
        public static string signin_password_field_placeholder {
            get {
                return ResourceManager.GetString("signin_password_field_placeholder", resourceCulture);
            }
        }
        
        public static string signin_button_title {
            get {
                return ResourceManager.GetString("signin_button_title", resourceCulture);
            }
        }
        
        public static string signin_error_mandatory_fields {
            get {
                return ResourceManager.GetString("signin_error_mandatory_fields", resourceCulture);
            }
        }
        
        public static string signin_error_wrong_credentials {
            get {
                return ResourceManager.GetString("signin_error_wrong_credentials", resourceCulture);
            }
        }
        
        public static string signin_or_label {
            get {
                return ResourceManager.GetString("signin_or_label", resourceCulture);
            }
        }
        
        public static string signin_user_email_not_verified_message {
            get {
                return ResourceManager.GetString("signin_user_email_not_verified_message", resourceCulture);
            }
        }
        
        public static string account_title {
            get {
                return ResourceManager.GetString("account_title", resourceCulture);
            }
        }
        
        public static string account_subtitle {
            get {
                return ResourceManager.GetString("account_subtitle", resourceCulture);
            }
        }
        
        public static string account_firstname {
            get {
                return ResourceManager.GetString("account_firstname", resourceCulture);
            }
        }
        
        public static string account_lastname {
            get {
                return ResourceManager.GetString("account_lastname", resourceCulture);
            }
        }
        
        public static string account_email {
            get {
                return ResourceManager.GetString("account_email", resourceCulture);
            }
        }
        
        public static string account_birthdate {
            get {
                return ResourceManager.GetString("account_birthdate", resourceCulture);
            }
        }
        
        public static string account_credits {
            get {
                return ResourceManager.GetString("account_credits", resourceCulture);
            }
        }

        public static string account_credits_transfer {
            get {
                return ResourceManager.GetString("account_credits_transfer", resourceCulture);
            }
        }
        
        public static string account_edit {
            get {
                return ResourceManager.GetString("account_edit", resourceCulture);
            }
        }
        
        public static string account_my_credits {
            get {
                return ResourceManager.GetString("account_my_credits", resourceCulture);
            }
        }
        
        public static string account_return_address_missing {
            get {
                return ResourceManager.GetString("account_return_address_missing", resourceCulture);
            }
        }
        
        public static string account_alert_cgu_updated {
            get {
                return ResourceManager.GetString("account_alert_cgu_updated", resourceCulture);
            }
        }
        
        public static string account_alert_need_update_profile_title {
            get {
                return ResourceManager.GetString("account_alert_need_update_profile_title", resourceCulture);
            }
        }
        
        public static string account_alert_need_update_profile_message {
            get {
                return ResourceManager.GetString("account_alert_need_update_profile_message", resourceCulture);
            }
        }
        
        public static string card_choice_title {
            get {
                return ResourceManager.GetString("card_choice_title", resourceCulture);
            }
        }
        
        public static string card_choice_send_photo {
            get {
                return ResourceManager.GetString("card_choice_send_photo", resourceCulture);
            }
        }
        
        public static string card_choice_send_multi_photo {
            get {
                return ResourceManager.GetString("card_choice_send_multi_photo", resourceCulture);
            }
        }
        
        public static string password_recovery_title {
            get {
                return ResourceManager.GetString("password_recovery_title", resourceCulture);
            }
        }
        
        public static string password_recovery_mail {
            get {
                return ResourceManager.GetString("password_recovery_mail", resourceCulture);
            }
        }
        
        public static string password_recovery_recover {
            get {
                return ResourceManager.GetString("password_recovery_recover", resourceCulture);
            }
        }
        
        public static string password_recovery_confirm_button {
            get {
                return ResourceManager.GetString("password_recovery_confirm_button", resourceCulture);
            }
        }
        
        public static string password_recovery_email_error {
            get {
                return ResourceManager.GetString("password_recovery_email_error", resourceCulture);
            }
        }
        
        public static string alert_password_recovery_success_title {
            get {
                return ResourceManager.GetString("alert_password_recovery_success_title", resourceCulture);
            }
        }
        
        public static string alert_password_recovery_success_message {
            get {
                return ResourceManager.GetString("alert_password_recovery_success_message", resourceCulture);
            }
        }
        
        public static string alert_password_recovery_failure_title {
            get {
                return ResourceManager.GetString("alert_password_recovery_failure_title", resourceCulture);
            }
        }
        
        public static string alert_password_recovery_failure_message {
            get {
                return ResourceManager.GetString("alert_password_recovery_failure_message", resourceCulture);
            }
        }
        
        public static string tab_bar_home {
            get {
                return ResourceManager.GetString("tab_bar_home", resourceCulture);
            }
        }
        
        public static string tab_bar_credits {
            get {
                return ResourceManager.GetString("tab_bar_credits", resourceCulture);
            }
        }
        
        public static string tab_bar_history {
            get {
                return ResourceManager.GetString("tab_bar_history", resourceCulture);
            }
        }
        
        public static string tab_bar_menu {
            get {
                return ResourceManager.GetString("tab_bar_menu", resourceCulture);
            }
        }
        
        public static string register_title {
            get {
                return ResourceManager.GetString("register_title", resourceCulture);
            }
        }
        
        public static string register_subtitle {
            get {
                return ResourceManager.GetString("register_subtitle", resourceCulture);
            }
        }
        
        public static string register_lastname_field_placeholder {
            get {
                return ResourceManager.GetString("register_lastname_field_placeholder", resourceCulture);
            }
        }
        
        public static string register_firstname_field_placeholder {
            get {
                return ResourceManager.GetString("register_firstname_field_placeholder", resourceCulture);
            }
        }
        
        public static string register_email_field_placeholder {
            get {
                return ResourceManager.GetString("register_email_field_placeholder", resourceCulture);
            }
        }
        
        public static string register_password_placeholder {
            get {
                return ResourceManager.GetString("register_password_placeholder", resourceCulture);
            }
        }
        
        public static string register_confirm_password_placeholder {
            get {
                return ResourceManager.GetString("register_confirm_password_placeholder", resourceCulture);
            }
        }
        
        public static string register_or_label {
            get {
                return ResourceManager.GetString("register_or_label", resourceCulture);
            }
        }
        
        public static string register_connect_button {
            get {
                return ResourceManager.GetString("register_connect_button", resourceCulture);
            }
        }
        
        public static string register_error_mandatory_fields {
            get {
                return ResourceManager.GetString("register_error_mandatory_fields", resourceCulture);
            }
        }
        
        public static string register_error_email_fields {
            get {
                return ResourceManager.GetString("register_error_email_fields", resourceCulture);
            }
        }
        
        public static string register_error_password_fields {
            get {
                return ResourceManager.GetString("register_error_password_fields", resourceCulture);
            }
        }

        public static string register_add_return_address {
            get {
                return ResourceManager.GetString("register_add_return_address", resourceCulture);
            }
        }
        
        public static string register_forgot_password {
            get {
                return ResourceManager.GetString("register_forgot_password", resourceCulture);
            }
        }
        
        public static string register_cgu_not_accepted_alert_message {
            get {
                return ResourceManager.GetString("register_cgu_not_accepted_alert_message", resourceCulture);
            }
        }

        public static string return_address {
            get {
                return ResourceManager.GetString("return_address", resourceCulture);
            }
        }
        
        public static string return_address_subtitle {
            get {
                return ResourceManager.GetString("return_address_subtitle", resourceCulture);
            }
        }
        
        public static string return_address_firstname {
            get {
                return ResourceManager.GetString("return_address_firstname", resourceCulture);
            }
        }
        
        public static string return_address_lastname {
            get {
                return ResourceManager.GetString("return_address_lastname", resourceCulture);
            }
        }
        
        public static string return_address_extra {
            get {
                return ResourceManager.GetString("return_address_extra", resourceCulture);
            }
        }
        
        public static string return_address_street {
            get {
                return ResourceManager.GetString("return_address_street", resourceCulture);
            }
        }
        
        public static string return_address_city {
            get {
                return ResourceManager.GetString("return_address_city", resourceCulture);
            }
        }
        
        public static string return_address_postalcode {
            get {
                return ResourceManager.GetString("return_address_postalcode", resourceCulture);
            }
        }
        
        public static string return_address_number {
            get {
                return ResourceManager.GetString("return_address_number", resourceCulture);
            }
        }
        
        public static string return_address_box {
            get {
                return ResourceManager.GetString("return_address_box", resourceCulture);
            }
        }
        
        public static string return_address_validate_button {
            get {
                return ResourceManager.GetString("return_address_validate_button", resourceCulture);
            }
        }
        
        public static string recipient_address_title {
            get {
                return ResourceManager.GetString("recipient_address_title", resourceCulture);
            }
        }
        
        public static string recipient_address_subtitle {
            get {
                return ResourceManager.GetString("recipient_address_subtitle", resourceCulture);
            }
        }
        
        public static string recipient_address_firstname {
            get {
                return ResourceManager.GetString("recipient_address_firstname", resourceCulture);
            }
        }
        
        public static string recipient_address_lastname {
            get {
                return ResourceManager.GetString("recipient_address_lastname", resourceCulture);
            }
        }
        
        public static string recipient_address_extra {
            get {
                return ResourceManager.GetString("recipient_address_extra", resourceCulture);
            }
        }
        
        public static string recipient_address_street {
            get {
                return ResourceManager.GetString("recipient_address_street", resourceCulture);
            }
        }
        
        public static string recipient_address_number {
            get {
                return ResourceManager.GetString("recipient_address_number", resourceCulture);
            }
        }
        
        public static string recipient_address_box {
            get {
                return ResourceManager.GetString("recipient_address_box", resourceCulture);
            }
        }
        
        public static string recipient_address_postalcode {
            get {
                return ResourceManager.GetString("recipient_address_postalcode", resourceCulture);
            }
        }
        
        public static string recipient_address_city {
            get {
                return ResourceManager.GetString("recipient_address_city", resourceCulture);
            }
        }
        
        public static string recipient_address_country {
            get {
                return ResourceManager.GetString("recipient_address_country", resourceCulture);
            }
        }
        
        public static string recipient_address_state {
            get {
                return ResourceManager.GetString("recipient_address_state", resourceCulture);
            }
        }
        
        public static string recipient_address_empty_firstname {
            get {
                return ResourceManager.GetString("recipient_address_empty_firstname", resourceCulture);
            }
        }
        
        public static string recipient_address_empty_lastname {
            get {
                return ResourceManager.GetString("recipient_address_empty_lastname", resourceCulture);
            }
        }
        
        public static string recipient_address_empty_street {
            get {
                return ResourceManager.GetString("recipient_address_empty_street", resourceCulture);
            }
        }
        
        public static string recipient_address_empty_number {
            get {
                return ResourceManager.GetString("recipient_address_empty_number", resourceCulture);
            }
        }
        
        public static string recipient_address_empty_postal_code {
            get {
                return ResourceManager.GetString("recipient_address_empty_postal_code", resourceCulture);
            }
        }
        
        public static string recipient_address_empty_city {
            get {
                return ResourceManager.GetString("recipient_address_empty_city", resourceCulture);
            }
        }
        
        public static string recipient_address_empty_state {
            get {
                return ResourceManager.GetString("recipient_address_empty_state", resourceCulture);
            }
        }

        public static string recipient_address_save {
            get {
                return ResourceManager.GetString("recipient_address_save", resourceCulture);
            }
        }
        
        public static string recipient_address_no_address_title {
            get {
                return ResourceManager.GetString("recipient_address_no_address_title", resourceCulture);
            }
        }
        
        public static string recipient_address_no_address_description {
            get {
                return ResourceManager.GetString("recipient_address_no_address_description", resourceCulture);
            }
        }
        
        public static string recipient_search_city_textfield_placeholder {
            get {
                return ResourceManager.GetString("recipient_search_city_textfield_placeholder", resourceCulture);
            }
        }

        public static string recipient_address_max_char_reached {
            get {
                return ResourceManager.GetString("recipient_address_max_char_reached", resourceCulture);
            }
        }
        
        public static string recipient_birthday_title {
            get {
                return ResourceManager.GetString("recipient_birthday_title", resourceCulture);
            }
        }
        
        public static string recipient_birthday_disclaimer {
            get {
                return ResourceManager.GetString("recipient_birthday_disclaimer", resourceCulture);
            }
        }
        
        public static string recipient_birthday_add_year {
            get {
                return ResourceManager.GetString("recipient_birthday_add_year", resourceCulture);
            }
        }
        
        public static string recipient_title {
            get {
                return ResourceManager.GetString("recipient_title", resourceCulture);
            }
        }
        
        public static string recipient_add_recipient {
            get {
                return ResourceManager.GetString("recipient_add_recipient", resourceCulture);
            }
        }
        
        public static string recipient_add_manual_recipient {
            get {
                return ResourceManager.GetString("recipient_add_manual_recipient", resourceCulture);
            }
        }

        public static string recipient_add_whitepages_recipient {
            get {
                return ResourceManager.GetString("recipient_add_whitepages_recipient", resourceCulture);
            }
        }

        public static string recipient_add_addressbook_recipient {
            get {
                return ResourceManager.GetString("recipient_add_addressbook_recipient", resourceCulture);
            }
        }
        
        public static string recipient_how_add_recipient {
            get {
                return ResourceManager.GetString("recipient_how_add_recipient", resourceCulture);
            }
        }
        
        public static string recipient_save {
            get {
                return ResourceManager.GetString("recipient_save", resourceCulture);
            }
        }
        
        public static string recipient_edit {
            get {
                return ResourceManager.GetString("recipient_edit", resourceCulture);
            }
        }
        
        public static string contact_title {
            get {
                return ResourceManager.GetString("contact_title", resourceCulture);
            }
        }
        
        public static string contact_edit {
            get {
                return ResourceManager.GetString("contact_edit", resourceCulture);
            }
        }
        
        public static string contact_add {
            get {
                return ResourceManager.GetString("contact_add", resourceCulture);
            }
        }
        
        public static string contact_add_manual {
            get {
                return ResourceManager.GetString("contact_add_manual", resourceCulture);
            }
        }
        
        public static string contact_add_addressbook {
            get {
                return ResourceManager.GetString("contact_add_addressbook", resourceCulture);
            }
        }
        
        public static string contact_how_add {
            get {
                return ResourceManager.GetString("contact_how_add", resourceCulture);
            }
        }
        
        public static string contact_no_contact_title {
            get {
                return ResourceManager.GetString("contact_no_contact_title", resourceCulture);
            }
        }
        
        public static string contact_no_contact_description {
            get {
                return ResourceManager.GetString("contact_no_contact_description", resourceCulture);
            }
        }
        
        public static string home_title {
            get {
                return ResourceManager.GetString("home_title", resourceCulture);
            }
        }
        
        public static string home_send_photo {
            get {
                return ResourceManager.GetString("home_send_photo", resourceCulture);
            }
        }
        
        public static string home_send_multi_photo {
            get {
                return ResourceManager.GetString("home_send_multi_photo", resourceCulture);
            }
        }
        
        public static string home_send_card_button {
            get {
                return ResourceManager.GetString("home_send_card_button", resourceCulture);
            }
        }
        
        public static string home_send_video_button {
            get {
                return ResourceManager.GetString("home_send_video_button", resourceCulture);
            }
        }
        
        public static string home_section_birthdays_title {
            get {
                return ResourceManager.GetString("home_section_birthdays_title", resourceCulture);
            }
        }
        
        public static string home_section_recent_contact_title {
            get {
                return ResourceManager.GetString("home_section_recent_contact_title", resourceCulture);
            }
        }
        
        public static string home_section_cards_title {
            get {
                return ResourceManager.GetString("home_section_cards_title", resourceCulture);
            }
        }
        
        public static string home_section_notification_birthdays_van_title {
            get {
                return ResourceManager.GetString("home_section_notification_birthdays_van_title", resourceCulture);
            }
        }
        
        public static string qrcode_scan_title {
            get {
                return ResourceManager.GetString("qrcode_scan_title", resourceCulture);
            }
        }
        
        public static string qrcode_scan_help {
            get {
                return ResourceManager.GetString("qrcode_scan_help", resourceCulture);
            }
        }
        
        public static string qrcode_scan_tuto {
            get {
                return ResourceManager.GetString("qrcode_scan_tuto", resourceCulture);
            }
        }
        
        public static string qrcode_scan_wrong {
            get {
                return ResourceManager.GetString("qrcode_scan_wrong", resourceCulture);
            }
        }
        
        public static string credits_title {
            get {
                return ResourceManager.GetString("credits_title", resourceCulture);
            }
        }
        
        public static string credits_subtitle {
            get {
                return ResourceManager.GetString("credits_subtitle", resourceCulture);
            }
        }
        
        public static string credits_description {
            get {
                return ResourceManager.GetString("credits_description", resourceCulture);
            }
        }
        
        public static string credits_buy {
            get {
                return ResourceManager.GetString("credits_buy", resourceCulture);
            }
        }
        
        public static string credits_price {
            get {
                return ResourceManager.GetString("credits_price", resourceCulture);
            }
        }
        
        public static string credits_save {
            get {
                return ResourceManager.GetString("credits_save", resourceCulture);
            }
        }
        
        public static string credits_more {
            get {
                return ResourceManager.GetString("credits_more", resourceCulture);
            }
        }
        
        public static string credits_use_code {
            get {
                return ResourceManager.GetString("credits_use_code", resourceCulture);
            }
        }
        
        public static string credits_sending_belgium {
            get {
                return ResourceManager.GetString("credits_sending_belgium", resourceCulture);
            }
        }
        
        public static string credits_sending_photo_card_belgium {
            get {
                return ResourceManager.GetString("credits_sending_photo_card_belgium", resourceCulture);
            }
        }
        
        public static string credits_sending_prior_card_belgium {
            get {
                return ResourceManager.GetString("credits_sending_prior_card_belgium", resourceCulture);
            }
        }
        
        public static string credits_sending_video_card_belgium {
            get {
                return ResourceManager.GetString("credits_sending_video_card_belgium", resourceCulture);
            }
        }
        
        public static string credits_sending_foreign {
            get {
                return ResourceManager.GetString("credits_sending_foreign", resourceCulture);
            }
        }
        
        public static string credits_sending_photo_card_foreign {
            get {
                return ResourceManager.GetString("credits_sending_photo_card_foreign", resourceCulture);
            }
        }
        
        public static string credits_sending_video_card_foreign {
            get {
                return ResourceManager.GetString("credits_sending_video_card_foreign", resourceCulture);
            }
        }
        
        public static string settings_title {
            get {
                return ResourceManager.GetString("settings_title", resourceCulture);
            }
        }
        
        public static string settings_my_account {
            get {
                return ResourceManager.GetString("settings_my_account", resourceCulture);
            }
        }
        
        public static string settings_loggin {
            get {
                return ResourceManager.GetString("settings_loggin", resourceCulture);
            }
        }
        
        public static string settings_contacts {
            get {
                return ResourceManager.GetString("settings_contacts", resourceCulture);
            }
        }
        
        public static string settings_video {
            get {
                return ResourceManager.GetString("settings_video", resourceCulture);
            }
        }
        
        public static string settings_cgu {
            get {
                return ResourceManager.GetString("settings_cgu", resourceCulture);
            }
        }
        
        public static string settings_faq {
            get {
                return ResourceManager.GetString("settings_faq", resourceCulture);
            }
        }
        
        public static string settings_helpdesk {
            get {
                return ResourceManager.GetString("settings_helpdesk", resourceCulture);
            }
        }
        
        public static string settings_notification {
            get {
                return ResourceManager.GetString("settings_notification", resourceCulture);
            }
        }
        
        public static string settings_appversion {
            get {
                return ResourceManager.GetString("settings_appversion", resourceCulture);
            }
        }
        
        public static string settings_disconnect {
            get {
                return ResourceManager.GetString("settings_disconnect", resourceCulture);
            }
        }
        
        public static string settings_disconnect_alert_title {
            get {
                return ResourceManager.GetString("settings_disconnect_alert_title", resourceCulture);
            }
        }
        
        public static string settings_disconnect_alert_message {
            get {
                return ResourceManager.GetString("settings_disconnect_alert_message", resourceCulture);
            }
        }
        
        public static string settings_tutorial {
            get {
                return ResourceManager.GetString("settings_tutorial", resourceCulture);
            }
        }
        
        public static string settings_helpdesk_phonenumber {
            get {
                return ResourceManager.GetString("settings_helpdesk_phonenumber", resourceCulture);
            }
        }
        
        public static string settings_delete_my_account {
            get {
                return ResourceManager.GetString("settings_delete_my_account", resourceCulture);
            }
        }
        
        public static string settings_delete_my_account_alert_title {
            get {
                return ResourceManager.GetString("settings_delete_my_account_alert_title", resourceCulture);
            }
        }
        
        public static string settings_delete_my_account_alert_message {
            get {
                return ResourceManager.GetString("settings_delete_my_account_alert_message", resourceCulture);
            }
        }
        
        public static string sign_in_welcome_title {
            get {
                return ResourceManager.GetString("sign_in_welcome_title", resourceCulture);
            }
        }
        
        public static string sign_in_welcome_subtitle {
            get {
                return ResourceManager.GetString("sign_in_welcome_subtitle", resourceCulture);
            }
        }
        
        public static string sign_in_welcome_description {
            get {
                return ResourceManager.GetString("sign_in_welcome_description", resourceCulture);
            }
        }
        
        public static string sign_in_welcome_signin {
            get {
                return ResourceManager.GetString("sign_in_welcome_signin", resourceCulture);
            }
        }
        
        public static string sign_in_welcome_or {
            get {
                return ResourceManager.GetString("sign_in_welcome_or", resourceCulture);
            }
        }
        
        public static string sign_in_welcome_signup {
            get {
                return ResourceManager.GetString("sign_in_welcome_signup", resourceCulture);
            }
        }
        
        public static string postcard_title {
            get {
                return ResourceManager.GetString("postcard_title", resourceCulture);
            }
        }
        
        public static string postcard_add_photo {
            get {
                return ResourceManager.GetString("postcard_add_photo", resourceCulture);
            }
        }

        public static string postcard_add_video {
            get {
                return ResourceManager.GetString("postcard_add_video", resourceCulture);
            }
        }

        public static string postcard_change_video {
            get {
                return ResourceManager.GetString("postcard_change_video", resourceCulture);
            }
        }
        
        public static string postcard_layout {
            get {
                return ResourceManager.GetString("postcard_layout", resourceCulture);
            }
        }
        
        public static string postcard_add_overlay {
            get {
                return ResourceManager.GetString("postcard_add_overlay", resourceCulture);
            }
        }
        
        public static string postcard_recto {
            get {
                return ResourceManager.GetString("postcard_recto", resourceCulture);
            }
        }
        
        public static string postcard_verso {
            get {
                return ResourceManager.GetString("postcard_verso", resourceCulture);
            }
        }
        
        public static string postcard_next_step {
            get {
                return ResourceManager.GetString("postcard_next_step", resourceCulture);
            }
        }
        
        public static string postcard_previous_step {
            get {
                return ResourceManager.GetString("postcard_previous_step", resourceCulture);
            }
        }
        
        public static string postcard_validate {
            get {
                return ResourceManager.GetString("postcard_validate", resourceCulture);
            }
        }
        
        public static string postcard_photo {
            get {
                return ResourceManager.GetString("postcard_photo", resourceCulture);
            }
        }

        public static string postcard_video {
            get {
                return ResourceManager.GetString("postcard_video", resourceCulture);
            }
        }
        
        public static string postcard_modify_message_button {
            get {
                return ResourceManager.GetString("postcard_modify_message_button", resourceCulture);
            }
        }
        
        public static string postcard_add_message_button {
            get {
                return ResourceManager.GetString("postcard_add_message_button", resourceCulture);
            }
        }
        
        public static string postcard_add_address_button {
            get {
                return ResourceManager.GetString("postcard_add_address_button", resourceCulture);
            }
        }
        
        public static string postcard_modify_address_button {
            get {
                return ResourceManager.GetString("postcard_modify_address_button", resourceCulture);
            }
        }
        
        public static string postcard_customization_button {
            get {
                return ResourceManager.GetString("postcard_customization_button", resourceCulture);
            }
        }
        
        public static string postcard_add_overlay_button {
            get {
                return ResourceManager.GetString("postcard_add_overlay_button", resourceCulture);
            }
        }
        
        public static string postcard_send_button {
            get {
                return ResourceManager.GetString("postcard_send_button", resourceCulture);
            }
        }
        
        public static string postcard_take_picture {
            get {
                return ResourceManager.GetString("postcard_take_picture", resourceCulture);
            }
        }
        
        public static string postcard_library {
            get {
                return ResourceManager.GetString("postcard_library", resourceCulture);
            }
        }

        public static string postcard_take_video {
            get {
                return ResourceManager.GetString("postcard_take_video", resourceCulture);
            }
        }

        public static string postcard_library_video {
            get {
                return ResourceManager.GetString("postcard_library_video", resourceCulture);
            }
        }

        public static string postcard_play_video {
            get {
                return ResourceManager.GetString("postcard_play_video", resourceCulture);
            }
        }

        public static string postcard_download_photo_alert_message {
            get {
                return ResourceManager.GetString("postcard_download_photo_alert_message", resourceCulture);
            }
        }
        
        public static string postcard_download_photo_from_icloud_alert_message {
            get {
                return ResourceManager.GetString("postcard_download_photo_from_icloud_alert_message", resourceCulture);
            }
        }
        
        public static string postcard_resend_loading_message {
            get {
                return ResourceManager.GetString("postcard_resend_loading_message", resourceCulture);
            }
        }
        
        public static string postcard_change_or_delete_video_alert_title {
            get {
                return ResourceManager.GetString("postcard_change_or_delete_video_alert_title", resourceCulture);
            }
        }
        
        public static string postcard_change_or_delete_video_alert_delete_button {
            get {
                return ResourceManager.GetString("postcard_change_or_delete_video_alert_delete_button", resourceCulture);
            }
        }
        
        public static string postcard_change_or_delete_video_alert_change_button {
            get {
                return ResourceManager.GetString("postcard_change_or_delete_video_alert_change_button", resourceCulture);
            }
        }
        
        public static string custom_font_menu_font_family_title {
            get {
                return ResourceManager.GetString("custom_font_menu_font_family_title", resourceCulture);
            }
        }
        
        public static string custom_font_menu_font_size_title {
            get {
                return ResourceManager.GetString("custom_font_menu_font_size_title", resourceCulture);
            }
        }
        
        public static string custom_font_menu_font_color_title {
            get {
                return ResourceManager.GetString("custom_font_menu_font_color_title", resourceCulture);
            }
        }
        
        public static string image_editor_title {
            get {
                return ResourceManager.GetString("image_editor_title", resourceCulture);
            }
        }
        
        public static string image_editor_filter_none {
            get {
                return ResourceManager.GetString("image_editor_filter_none", resourceCulture);
            }
        }
        
        public static string image_editor_filter_thumb {
            get {
                return ResourceManager.GetString("image_editor_filter_thumb", resourceCulture);
            }
        }
        
        public static string image_editor_filter_sepia {
            get {
                return ResourceManager.GetString("image_editor_filter_sepia", resourceCulture);
            }
        }
        
        public static string image_editor_filter_chrome {
            get {
                return ResourceManager.GetString("image_editor_filter_chrome", resourceCulture);
            }
        }
        
        public static string image_editor_filter_hue {
            get {
                return ResourceManager.GetString("image_editor_filter_hue", resourceCulture);
            }
        }
        
        public static string image_editor_filter_cold {
            get {
                return ResourceManager.GetString("image_editor_filter_cold", resourceCulture);
            }
        }
        
        public static string image_editor_filter_warm {
            get {
                return ResourceManager.GetString("image_editor_filter_warm", resourceCulture);
            }
        }
        
        public static string image_editor_filter_temp {
            get {
                return ResourceManager.GetString("image_editor_filter_temp", resourceCulture);
            }
        }
        
        public static string image_editor_filter_mono {
            get {
                return ResourceManager.GetString("image_editor_filter_mono", resourceCulture);
            }
        }
        
        public static string image_editor_filter_invert {
            get {
                return ResourceManager.GetString("image_editor_filter_invert", resourceCulture);
            }
        }
        
        public static string image_editor_filter_black {
            get {
                return ResourceManager.GetString("image_editor_filter_black", resourceCulture);
            }
        }
        
        public static string image_editor_filter_polaroid {
            get {
                return ResourceManager.GetString("image_editor_filter_polaroid", resourceCulture);
            }
        }
        
        public static string image_editor_filter_pastel {
            get {
                return ResourceManager.GetString("image_editor_filter_pastel", resourceCulture);
            }
        }
        
        public static string image_editor_filter_emboss {
            get {
                return ResourceManager.GetString("image_editor_filter_emboss", resourceCulture);
            }
        }
        
        public static string image_editor_filter_sharpen {
            get {
                return ResourceManager.GetString("image_editor_filter_sharpen", resourceCulture);
            }
        }
        
        public static string image_editor_filter_vintage {
            get {
                return ResourceManager.GetString("image_editor_filter_vintage", resourceCulture);
            }
        }
        
        public static string postcard_recto_title {
            get {
                return ResourceManager.GetString("postcard_recto_title", resourceCulture);
            }
        }
        
        public static string postcard_recto_send {
            get {
                return ResourceManager.GetString("postcard_recto_send", resourceCulture);
            }
        }
        
        public static string postcard_recto_edit_text {
            get {
                return ResourceManager.GetString("postcard_recto_edit_text", resourceCulture);
            }
        }
        
        public static string postcard_recto_add_text {
            get {
                return ResourceManager.GetString("postcard_recto_add_text", resourceCulture);
            }
        }
        
        public static string postcard_recto_edit_address {
            get {
                return ResourceManager.GetString("postcard_recto_edit_address", resourceCulture);
            }
        }
        
        public static string postcard_recto_others {
            get {
                return ResourceManager.GetString("postcard_recto_others", resourceCulture);
            }
        }
        
        public static string video_trimmer_title {
            get {
                return ResourceManager.GetString("video_trimmer_title", resourceCulture);
            }
        }
        
        public static string webview_title {
            get {
                return ResourceManager.GetString("webview_title", resourceCulture);
            }
        }
        
        public static string webview_cancel_action {
            get {
                return ResourceManager.GetString("webview_cancel_action", resourceCulture);
            }
        }
        
        public static string webview_retry_action {
            get {
                return ResourceManager.GetString("webview_retry_action", resourceCulture);
            }
        }
        
        public static string webview_page_load_error_title {
            get {
                return ResourceManager.GetString("webview_page_load_error_title", resourceCulture);
            }
        }
        
        public static string webview_page_load_error_message {
            get {
                return ResourceManager.GetString("webview_page_load_error_message", resourceCulture);
            }
        }
        
        public static string webview_error_ssl_title {
            get {
                return ResourceManager.GetString("webview_error_ssl_title", resourceCulture);
            }
        }
        
        public static string webview_error_ssl_message {
            get {
                return ResourceManager.GetString("webview_error_ssl_message", resourceCulture);
            }
        }
        
        public static string upload_title {
            get {
                return ResourceManager.GetString("upload_title", resourceCulture);
            }
        }
        
        public static string upload_uploading_label {
            get {
                return ResourceManager.GetString("upload_uploading_label", resourceCulture);
            }
        }
        
        public static string upload_cancel_label {
            get {
                return ResourceManager.GetString("upload_cancel_label", resourceCulture);
            }
        }
        
        public static string upload_cancel_confirm {
            get {
                return ResourceManager.GetString("upload_cancel_confirm", resourceCulture);
            }
        }
        
        public static string upload_ask_cellular_permission {
            get {
                return ResourceManager.GetString("upload_ask_cellular_permission", resourceCulture);
            }
        }
        
        public static string upload_message_sending {
            get {
                return ResourceManager.GetString("upload_message_sending", resourceCulture);
            }
        }
        
        public static string upload_message_patience {
            get {
                return ResourceManager.GetString("upload_message_patience", resourceCulture);
            }
        }
        
        public static string upload_message_finalize {
            get {
                return ResourceManager.GetString("upload_message_finalize", resourceCulture);
            }
        }
        
        public static string end_upload_title {
            get {
                return ResourceManager.GetString("end_upload_title", resourceCulture);
            }
        }
        
        public static string end_upload_subtitle {
            get {
                return ResourceManager.GetString("end_upload_subtitle", resourceCulture);
            }
        }
        
        public static string end_upload_back_button_title {
            get {
                return ResourceManager.GetString("end_upload_back_button_title", resourceCulture);
            }
        }
        
        public static string end_upload_status_paid_title {
            get {
                return ResourceManager.GetString("end_upload_status_paid_title", resourceCulture);
            }
        }
        
        public static string end_upload_cards_status_paid_subtitle {
            get {
                return ResourceManager.GetString("end_upload_cards_status_paid_subtitle", resourceCulture);
            }
        }
        
        public static string end_upload_card_status_paid_subtitle {
            get {
                return ResourceManager.GetString("end_upload_card_status_paid_subtitle", resourceCulture);
            }
        }
        
        public static string end_upload_status_refused_title {
            get {
                return ResourceManager.GetString("end_upload_status_refused_title", resourceCulture);
            }
        }
        
        public static string end_upload_cards_refused_paid_subtitle {
            get {
                return ResourceManager.GetString("end_upload_cards_refused_paid_subtitle", resourceCulture);
            }
        }

        public static string end_upload_card_refused_paid_subtitle {
            get {
                return ResourceManager.GetString("end_upload_card_refused_paid_subtitle", resourceCulture);
            }
        }
        
        public static string end_upload_status_canceled_title {
            get {
                return ResourceManager.GetString("end_upload_status_canceled_title", resourceCulture);
            }
        }
        
        public static string end_upload_cards_canceled_paid_subtitle {
            get {
                return ResourceManager.GetString("end_upload_cards_canceled_paid_subtitle", resourceCulture);
            }
        }
        
        public static string end_upload_card_canceled_paid_subtitle {
            get {
                return ResourceManager.GetString("end_upload_card_canceled_paid_subtitle", resourceCulture);
            }
        }
        
        public static string end_upload_status_unkown_title {
            get {
                return ResourceManager.GetString("end_upload_status_unkown_title", resourceCulture);
            }
        }
        
        public static string end_upload_cards_status_unkown_subtitle {
            get {
                return ResourceManager.GetString("end_upload_cards_status_unkown_subtitle", resourceCulture);
            }
        }
        
        public static string end_upload_card_status_unkown_subtitle {
            get {
                return ResourceManager.GetString("end_upload_card_status_unkown_subtitle", resourceCulture);
            }
        }
        
        public static string end_upload_app_store_review_message_android {
            get {
                return ResourceManager.GetString("end_upload_app_store_review_message_android", resourceCulture);
            }
        }
        
        public static string end_upload_resend_cards {
            get {
                return ResourceManager.GetString("end_upload_resend_cards", resourceCulture);
            }
        }
        
        public static string end_upload_default_share_text {
            get {
                return ResourceManager.GetString("end_upload_default_share_text", resourceCulture);
            }
        }
        
        public static string end_upload_default_share_title {
            get {
                return ResourceManager.GetString("end_upload_default_share_title", resourceCulture);
            }
        }
        
        public static string end_upload_app_store_review_title {
            get {
                return ResourceManager.GetString("end_upload_app_store_review_title", resourceCulture);
            }
        }
        
        public static string end_upload_app_store_review_message {
            get {
                return ResourceManager.GetString("end_upload_app_store_review_message", resourceCulture);
            }
        }
        
        public static string end_upload_app_store_review_confirm {
            get {
                return ResourceManager.GetString("end_upload_app_store_review_confirm", resourceCulture);
            }
        }
        
        public static string end_upload_app_store_review_later {
            get {
                return ResourceManager.GetString("end_upload_app_store_review_later", resourceCulture);
            }
        }
        
        public static string history_title {
            get {
                return ResourceManager.GetString("history_title", resourceCulture);
            }
        }
        
        public static string history_actions_alert_description {
            get {
                return ResourceManager.GetString("history_actions_alert_description", resourceCulture);
            }
        }
        
        public static string history_action_send_card {
            get {
                return ResourceManager.GetString("history_action_send_card", resourceCulture);
            }
        }
        
        public static string history_action_resend_card {
            get {
                return ResourceManager.GetString("history_action_resend_card", resourceCulture);
            }
        }
        
        public static string history_action_edit_card {
            get {
                return ResourceManager.GetString("history_action_edit_card", resourceCulture);
            }
        }
        
        public static string history_action_delete_card {
            get {
                return ResourceManager.GetString("history_action_delete_card", resourceCulture);
            }
        }
        
        public static string history_action_cancel {
            get {
                return ResourceManager.GetString("history_action_cancel", resourceCulture);
            }
        }
        
        public static string history_pending_section_title {
            get {
                return ResourceManager.GetString("history_pending_section_title", resourceCulture);
            }
        }
        
        public static string history_sended_section_title {
            get {
                return ResourceManager.GetString("history_sended_section_title", resourceCulture);
            }
        }
        
        public static string history_ready_to_send_section_title {
            get {
                return ResourceManager.GetString("history_ready_to_send_section_title", resourceCulture);
            }
        }
        
        public static string history_created_on {
            get {
                return ResourceManager.GetString("history_created_on", resourceCulture);
            }
        }
        
        public static string history_sent_on {
            get {
                return ResourceManager.GetString("history_sent_on", resourceCulture);
            }
        }
        
        public static string history_recipients {
            get {
                return ResourceManager.GetString("history_recipients", resourceCulture);
            }
        }
        
        public static string history_no_recipients {
            get {
                return ResourceManager.GetString("history_no_recipients", resourceCulture);
            }
        }

        public static string history_no_history_title {
            get {
                return ResourceManager.GetString("history_no_history_title", resourceCulture);
            }
        }
        
        public static string history_no_history_description {
            get {
                return ResourceManager.GetString("history_no_history_description", resourceCulture);
            }
        }
        
        public static string history_resend_card_download_details_alert_message {
            get {
                return ResourceManager.GetString("history_resend_card_download_details_alert_message", resourceCulture);
            }
        }
        
        public static string history_send_no_card_selected {
            get {
                return ResourceManager.GetString("history_send_no_card_selected", resourceCulture);
            }
        }
        
        public static string history_send_one_card_selected {
            get {
                return ResourceManager.GetString("history_send_one_card_selected", resourceCulture);
            }
        }
        
        public static string history_send_multiple_cards_selected {
            get {
                return ResourceManager.GetString("history_send_multiple_cards_selected", resourceCulture);
            }
        }
        
        public static string history_send_several_card {
            get {
                return ResourceManager.GetString("history_send_several_card", resourceCulture);
            }
        }
        
        public static string history_ready_to_send_several_card_label {
            get {
                return ResourceManager.GetString("history_ready_to_send_several_card_label", resourceCulture);
            }
        }
        
        public static string history_ready_to_send_several_card_button {
            get {
                return ResourceManager.GetString("history_ready_to_send_several_card_button", resourceCulture);
            }
        }

        public static string message_title {
            get {
                return ResourceManager.GetString("message_title", resourceCulture);
            }
        }

        public static string message_remaining_lines {
            get {
                return ResourceManager.GetString("message_remaining_lines", resourceCulture);
            }
        }
        
        public static string message_remaining_char {
            get {
                return ResourceManager.GetString("message_remaining_char", resourceCulture);
            }
        }
        
        public static string message_add_message_placeholder {
            get {
                return ResourceManager.GetString("message_add_message_placeholder", resourceCulture);
            }
        }
        
        public static string message_max_lignes_reached {
            get {
                return ResourceManager.GetString("message_max_lignes_reached", resourceCulture);
            }
        }
        
        public static string message_max_lignes_for_this_font_reached {
            get {
                return ResourceManager.GetString("message_max_lignes_for_this_font_reached", resourceCulture);
            }
        }
        
        public static string credits_transfer_title {
            get {
                return ResourceManager.GetString("credits_transfer_title", resourceCulture);
            }
        }
        
        public static string credits_transfer_subtitle {
            get {
                return ResourceManager.GetString("credits_transfer_subtitle", resourceCulture);
            }
        }
        
        public static string credits_transfer_description {
            get {
                return ResourceManager.GetString("credits_transfer_description", resourceCulture);
            }
        }
        
        public static string credits_transfer_email_placeholder {
            get {
                return ResourceManager.GetString("credits_transfer_email_placeholder", resourceCulture);
            }
        }
        
        public static string credits_transfer_confirm_button {
            get {
                return ResourceManager.GetString("credits_transfer_confirm_button", resourceCulture);
            }
        }
        
        public static string credits_transfer_invalid_email {
            get {
                return ResourceManager.GetString("credits_transfer_invalid_email", resourceCulture);
            }
        }
        
        public static string credits_transfer_alert_success_title {
            get {
                return ResourceManager.GetString("credits_transfer_alert_success_title", resourceCulture);
            }
        }
        
        public static string credits_transfer_alert_success_message {
            get {
                return ResourceManager.GetString("credits_transfer_alert_success_message", resourceCulture);
            }
        }
        
        public static string credits_transfer_alert_failure_title {
            get {
                return ResourceManager.GetString("credits_transfer_alert_failure_title", resourceCulture);
            }
        }
        
        public static string credits_transfer_alert_failure_message {
            get {
                return ResourceManager.GetString("credits_transfer_alert_failure_message", resourceCulture);
            }
        }
        
        public static string whitepages_title {
            get {
                return ResourceManager.GetString("whitepages_title", resourceCulture);
            }
        }
        
        public static string whitepages_retry {
            get {
                return ResourceManager.GetString("whitepages_retry", resourceCulture);
            }
        }
        
        public static string whitepages_error {
            get {
                return ResourceManager.GetString("whitepages_error", resourceCulture);
            }
        }
        
        public static string whitepages_no_result {
            get {
                return ResourceManager.GetString("whitepages_no_result", resourceCulture);
            }
        }
        
        public static string whitepages_validate_button {
            get {
                return ResourceManager.GetString("whitepages_validate_button", resourceCulture);
            }
        }

        public static string whitepages_name_field_placeholder {
            get {
                return ResourceManager.GetString("whitepages_name_field_placeholder", resourceCulture);
            }
        }
        
        public static string whitepages_region_field_placeholder {
            get {
                return ResourceManager.GetString("whitepages_region_field_placeholder", resourceCulture);
            }
        }

        public static string alert_no_picture_title {
            get {
                return ResourceManager.GetString("alert_no_picture_title", resourceCulture);
            }
        }
        
        public static string alert_no_picture_message {
            get {
                return ResourceManager.GetString("alert_no_picture_message", resourceCulture);
            }
        }
        
        public static string alert_no_picture_action_button {
            get {
                return ResourceManager.GetString("alert_no_picture_action_button", resourceCulture);
            }
        }
        
        public static string alert_no_recipient_title {
            get {
                return ResourceManager.GetString("alert_no_recipient_title", resourceCulture);
            }
        }
        
        public static string alert_no_recipient_message {
            get {
                return ResourceManager.GetString("alert_no_recipient_message", resourceCulture);
            }
        }
        
        public static string alert_no_recipient_action_button {
            get {
                return ResourceManager.GetString("alert_no_recipient_action_button", resourceCulture);
            }
        }
        
        public static string alert_wrong_credentials_title {
            get {
                return ResourceManager.GetString("alert_wrong_credentials_title", resourceCulture);
            }
        }
        
        public static string alert_wrong_credentials_message {
            get {
                return ResourceManager.GetString("alert_wrong_credentials_message", resourceCulture);
            }
        }
        
        public static string alert_no_connection_title {
            get {
                return ResourceManager.GetString("alert_no_connection_title", resourceCulture);
            }
        }
        
        public static string alert_no_connection_message {
            get {
                return ResourceManager.GetString("alert_no_connection_message", resourceCulture);
            }
        }
        
        public static string alert_cellular_permission_title {
            get {
                return ResourceManager.GetString("alert_cellular_permission_title", resourceCulture);
            }
        }
        
        public static string alert_cellular_permission_message {
            get {
                return ResourceManager.GetString("alert_cellular_permission_message", resourceCulture);
            }
        }
        
        public static string alert_save_card_title {
            get {
                return ResourceManager.GetString("alert_save_card_title", resourceCulture);
            }
        }
        
        public static string alert_save_card_message {
            get {
                return ResourceManager.GetString("alert_save_card_message", resourceCulture);
            }
        }
        
        public static string alert_video_too_long_title {
            get {
                return ResourceManager.GetString("alert_video_too_long_title", resourceCulture);
            }
        }
        
        public static string alert_video_too_long_message {
            get {
                return ResourceManager.GetString("alert_video_too_long_message", resourceCulture);
            }
        }
        
        public static string alert_video_triming_error_title {
            get {
                return ResourceManager.GetString("alert_video_triming_error_title", resourceCulture);
            }
        }
        
        public static string alert_video_triming_error_message {
            get {
                return ResourceManager.GetString("alert_video_triming_error_message", resourceCulture);
            }
        }
        
        public static string alert_change_layout_title {
            get {
                return ResourceManager.GetString("alert_change_layout_title", resourceCulture);
            }
        }
        
        public static string alert_change_layout_message {
            get {
                return ResourceManager.GetString("alert_change_layout_message", resourceCulture);
            }
        }
        
        public static string alert_access_photo_library_refused_title {
            get {
                return ResourceManager.GetString("alert_access_photo_library_refused_title", resourceCulture);
            }
        }
        
        public static string alert_access_photo_library_refused_message {
            get {
                return ResourceManager.GetString("alert_access_photo_library_refused_message", resourceCulture);
            }
        }
        
        public static string alert_no_overlay_found_title {
            get {
                return ResourceManager.GetString("alert_no_overlay_found_title", resourceCulture);
            }
        }
        
        public static string alert_no_overlay_found_message {
            get {
                return ResourceManager.GetString("alert_no_overlay_found_message", resourceCulture);
            }
        }
        
        public static string alert_no_overlay_no_connection_without_cache_title {
            get {
                return ResourceManager.GetString("alert_no_overlay_no_connection_without_cache_title", resourceCulture);
            }
        }
        
        public static string alert_no_overlay_no_connection_without_cache_message {
            get {
                return ResourceManager.GetString("alert_no_overlay_no_connection_without_cache_message", resourceCulture);
            }
        }
        
        public static string alert_no_sticker_no_connection_without_cache_title {
            get {
                return ResourceManager.GetString("alert_no_sticker_no_connection_without_cache_title", resourceCulture);
            }
        }
        
        public static string alert_no_sticker_no_connection_without_cache_message {
            get {
                return ResourceManager.GetString("alert_no_sticker_no_connection_without_cache_message", resourceCulture);
            }
        }

        public static string alert_feature_available_soon_title {
            get {
                return ResourceManager.GetString("alert_feature_available_soon_title", resourceCulture);
            }
        }
        
        public static string alert_feature_available_soon_message {
            get {
                return ResourceManager.GetString("alert_feature_available_soon_message", resourceCulture);
            }
        }

        public static string alert_propose_to_add_video_title {
            get {
                return ResourceManager.GetString("alert_propose_to_add_video_title", resourceCulture);
            }
        }

        public static string alert_propose_to_add_video_message {
            get {
                return ResourceManager.GetString("alert_propose_to_add_video_message", resourceCulture);
            }
        }

        public static string alert_propose_to_add_video_message_credit {
            get {
                return ResourceManager.GetString("alert_propose_to_add_video_message_credit", resourceCulture);
            }
        }
        
        public static string alert_propose_to_add_video_no_btn {
            get {
                return ResourceManager.GetString("alert_propose_to_add_video_no_btn", resourceCulture);
            }
        }
        
        public static string alert_propose_to_add_video_yes_btn {
            get {
                return ResourceManager.GetString("alert_propose_to_add_video_yes_btn", resourceCulture);
            }
        }

        public static string debug_info_device {
            get {
                return ResourceManager.GetString("debug_info_device", resourceCulture);
            }
        }
        
        public static string debug_info_phone_id {
            get {
                return ResourceManager.GetString("debug_info_phone_id", resourceCulture);
            }
        }
        
        public static string debug_info_os {
            get {
                return ResourceManager.GetString("debug_info_os", resourceCulture);
            }
        }
        
        public static string debug_info_version_number {
            get {
                return ResourceManager.GetString("debug_info_version_number", resourceCulture);
            }
        }
        
        public static string debug_info_email {
            get {
                return ResourceManager.GetString("debug_info_email", resourceCulture);
            }
        }
        
        public static string exception_unauthorized {
            get {
                return ResourceManager.GetString("exception_unauthorized", resourceCulture);
            }
        }
        
        public static string exception_server_error {
            get {
                return ResourceManager.GetString("exception_server_error", resourceCulture);
            }
        }
        
        public static string exception_request_fail {
            get {
                return ResourceManager.GetString("exception_request_fail", resourceCulture);
            }
        }
        
        public static string exception_account_already_exist {
            get {
                return ResourceManager.GetString("exception_account_already_exist", resourceCulture);
            }
        }
        
        public static string exception_photo_upload_error {
            get {
                return ResourceManager.GetString("exception_photo_upload_error", resourceCulture);
            }
        }
        
        public static string exception_permission_general_title {
            get {
                return ResourceManager.GetString("exception_permission_general_title", resourceCulture);
            }
        }
        
        public static string exception_photo_galery_access_denied {
            get {
                return ResourceManager.GetString("exception_photo_galery_access_denied", resourceCulture);
            }
        }
        
        public static string exception_camera_access_denied {
            get {
                return ResourceManager.GetString("exception_camera_access_denied", resourceCulture);
            }
        }
        
        public static string exception_phonebook_denied {
            get {
                return ResourceManager.GetString("exception_phonebook_denied", resourceCulture);
            }
        }
        
        public static string exception_validation_address_not_recognized {
            get {
                return ResourceManager.GetString("exception_validation_address_not_recognized", resourceCulture);
            }
        }
        
        public static string exception_resend_card_not_available {
            get {
                return ResourceManager.GetString("exception_resend_card_not_available", resourceCulture);
            }
        }
        
        public static string exception_obsolete_app_version_title {
            get {
                return ResourceManager.GetString("exception_obsolete_app_version_title", resourceCulture);
            }
        }
        
        public static string exception_obsolete_app_version_body {
            get {
                return ResourceManager.GetString("exception_obsolete_app_version_body", resourceCulture);
            }
        }
        
        public static string customization_photo {
            get {
                return ResourceManager.GetString("customization_photo", resourceCulture);
            }
        }
        
        public static string customization_card {
            get {
                return ResourceManager.GetString("customization_card", resourceCulture);
            }
        }
        
        public static string customization_change_picture {
            get {
                return ResourceManager.GetString("customization_change_picture", resourceCulture);
            }
        }
        
        public static string customization_rotate_picture {
            get {
                return ResourceManager.GetString("customization_rotate_picture", resourceCulture);
            }
        }
        
        public static string customization_design {
            get {
                return ResourceManager.GetString("customization_design", resourceCulture);
            }
        }
        
        public static string customization_add_video {
            get {
                return ResourceManager.GetString("customization_add_video", resourceCulture);
            }
        }
        
        public static string customization_filter {
            get {
                return ResourceManager.GetString("customization_filter", resourceCulture);
            }
        }
        
        public static string customization_stickers {
            get {
                return ResourceManager.GetString("customization_stickers", resourceCulture);
            }
        }
        
        public static string customization_stickers_loading_message {
            get {
                return ResourceManager.GetString("customization_stickers_loading_message", resourceCulture);
            }
        }
        
        public static string customization_stickers_loading_selected_alert_message {
            get {
                return ResourceManager.GetString("customization_stickers_loading_selected_alert_message", resourceCulture);
            }
        }
        
        public static string customization_text {
            get {
                return ResourceManager.GetString("customization_text", resourceCulture);
            }
        }
        
        public static string customization_text_enter_text_placeholder {
            get {
                return ResourceManager.GetString("customization_text_enter_text_placeholder", resourceCulture);
            }
        }
        
        public static string customization_change_text {
            get {
                return ResourceManager.GetString("customization_change_text", resourceCulture);
            }
        }
        
        public static string customization_overlay {
            get {
                return ResourceManager.GetString("customization_overlay", resourceCulture);
            }
        }
        
        public static string customization_overlays_loading_message {
            get {
                return ResourceManager.GetString("customization_overlays_loading_message", resourceCulture);
            }
        }
        
        public static string customization_overlay_loading_selected_alert_message {
            get {
                return ResourceManager.GetString("customization_overlay_loading_selected_alert_message", resourceCulture);
            }
        }
        
        public static string customization_overlay_birthday {
            get {
                return ResourceManager.GetString("customization_overlay_birthday", resourceCulture);
            }
        }
        
        public static string customization_overlay_smurf {
            get {
                return ResourceManager.GetString("customization_overlay_smurf", resourceCulture);
            }
        }
        
        public static string customization_overlay_lovers {
            get {
                return ResourceManager.GetString("customization_overlay_lovers", resourceCulture);
            }
        }
        
        public static string customization_overlay_spring {
            get {
                return ResourceManager.GetString("customization_overlay_spring", resourceCulture);
            }
        }
        
        public static string customization_overlay_easter {
            get {
                return ResourceManager.GetString("customization_overlay_easter", resourceCulture);
            }
        }
        
        public static string customization_overlay_communion {
            get {
                return ResourceManager.GetString("customization_overlay_communion", resourceCulture);
            }
        }
        
        public static string customization_overlay_empty {
            get {
                return ResourceManager.GetString("customization_overlay_empty", resourceCulture);
            }
        }

        public static string gdpr_post_optin {
            get {
                return ResourceManager.GetString("gdpr_post_optin", resourceCulture);
            }
        }
        
        public static string gdpr_post_optin_ios {
            get {
                return ResourceManager.GetString("gdpr_post_optin_ios", resourceCulture);
            }
        }
        
        public static string gdpr_post_cgu {
            get {
                return ResourceManager.GetString("gdpr_post_cgu", resourceCulture);
            }
        }
        
        public static string gdpr_post_cgu_ios {
            get {
                return ResourceManager.GetString("gdpr_post_cgu_ios", resourceCulture);
            }
        }
        
        public static string gdpr_post_cgu_tolink {
            get {
                return ResourceManager.GetString("gdpr_post_cgu_tolink", resourceCulture);
            }
        }
        
        public static string gdpr_post_cgu_link {
            get {
                return ResourceManager.GetString("gdpr_post_cgu_link", resourceCulture);
            }
        }
        
        public static string gcm_title {
            get {
                return ResourceManager.GetString("gcm_title", resourceCulture);
            }
        }
        
        public static string gcm_level_0_text {
            get {
                return ResourceManager.GetString("gcm_level_0_text", resourceCulture);
            }
        }
        
        public static string gcm_level_0_disclaimer {
            get {
                return ResourceManager.GetString("gcm_level_0_disclaimer", resourceCulture);
            }
        }
        
        public static string gcm_level_1_disclaimer {
            get {
                return ResourceManager.GetString("gcm_level_1_disclaimer", resourceCulture);
            }
        }
        
        public static string gcm_level_1_text {
            get {
                return ResourceManager.GetString("gcm_level_1_text", resourceCulture);
            }
        }
        
        public static string gcm_level_2_text {
            get {
                return ResourceManager.GetString("gcm_level_2_text", resourceCulture);
            }
        }
        
        public static string gcm_acc_url {
            get {
                return ResourceManager.GetString("gcm_acc_url", resourceCulture);
            }
        }
        
        public static string gcm_prod_url {
            get {
                return ResourceManager.GetString("gcm_prod_url", resourceCulture);
            }
        }
        
        public static string gcm_management_button {
            get {
                return ResourceManager.GetString("gcm_management_button", resourceCulture);
            }
        }
        
        public static string gcm_level_0_cgu_link_placeholder {
            get {
                return ResourceManager.GetString("gcm_level_0_cgu_link_placeholder", resourceCulture);
            }
        }
        
        public static string gcm_level_0_cgu_link {
            get {
                return ResourceManager.GetString("gcm_level_0_cgu_link", resourceCulture);
            }
        }
        
        public static string gcm_level_0_privacy_link_placeholder {
            get {
                return ResourceManager.GetString("gcm_level_0_privacy_link_placeholder", resourceCulture);
            }
        }
        
        public static string gcm_level_0_privacy_link {
            get {
                return ResourceManager.GetString("gcm_level_0_privacy_link", resourceCulture);
            }
        }
        
        public static string gcm_prod_resend_email_url {
            get {
                return ResourceManager.GetString("gcm_prod_resend_email_url", resourceCulture);
            }
        }
        
        public static string gcm_acc_resend_email_url {
            get {
                return ResourceManager.GetString("gcm_acc_resend_email_url", resourceCulture);
            }
        }
        
        public static string address_validation_title {
            get {
                return ResourceManager.GetString("address_validation_title", resourceCulture);
            }
        }
        
        public static string address_validation_subtitle {
            get {
                return ResourceManager.GetString("address_validation_subtitle", resourceCulture);
            }
        }
        
        public static string address_validation_entered_address {
            get {
                return ResourceManager.GetString("address_validation_entered_address", resourceCulture);
            }
        }
        
        public static string address_validation_proposed_addresses {
            get {
                return ResourceManager.GetString("address_validation_proposed_addresses", resourceCulture);
            }
        }
        
        public static string address_validation_error_alert_title {
            get {
                return ResourceManager.GetString("address_validation_error_alert_title", resourceCulture);
            }
        }
        
        public static string address_validation_use_button_title {
            get {
                return ResourceManager.GetString("address_validation_use_button_title", resourceCulture);
            }
        }
        
        public static string address_validation_street_field {
            get {
                return ResourceManager.GetString("address_validation_street_field", resourceCulture);
            }
        }
        
        public static string address_validation_number_field {
            get {
                return ResourceManager.GetString("address_validation_number_field", resourceCulture);
            }
        }
        
        public static string address_validation_box_field {
            get {
                return ResourceManager.GetString("address_validation_box_field", resourceCulture);
            }
        }
        
        public static string address_validation_city_field {
            get {
                return ResourceManager.GetString("address_validation_city_field", resourceCulture);
            }
        }
        
        public static string address_validation_postalcode_field {
            get {
                return ResourceManager.GetString("address_validation_postalcode_field", resourceCulture);
            }
        }
        
        public static string address_validation_field {
            get {
                return ResourceManager.GetString("address_validation_field", resourceCulture);
            }
        }
        
        public static string address_validation_missing_field {
            get {
                return ResourceManager.GetString("address_validation_missing_field", resourceCulture);
            }
        }
        
        public static string address_validation_error_field {
            get {
                return ResourceManager.GetString("address_validation_error_field", resourceCulture);
            }
        }
        
        public static string address_validation_validation_loading_title {
            get {
                return ResourceManager.GetString("address_validation_validation_loading_title", resourceCulture);
            }
        }
        
        public static string external_link_faq {
            get {
                return ResourceManager.GetString("external_link_faq", resourceCulture);
            }
        }
        
        public static string external_link_cgu {
            get {
                return ResourceManager.GetString("external_link_cgu", resourceCulture);
            }
        }

        public static string external_link_delete_my_account {
            get {
                return ResourceManager.GetString("external_link_delete_my_account", resourceCulture);
            }
        }
        
        public static string birthday_notification_title {
            get {
                return ResourceManager.GetString("birthday_notification_title", resourceCulture);
            }
        }
        
        public static string birthday_notification_body {
            get {
                return ResourceManager.GetString("birthday_notification_body", resourceCulture);
            }
        }
        
        public static string birthday_notification_channel_name {
            get {
                return ResourceManager.GetString("birthday_notification_channel_name", resourceCulture);
            }
        }
        
        public static string birthday_notification_channel_description {
            get {
                return ResourceManager.GetString("birthday_notification_channel_description", resourceCulture);
            }
        }
    }
}
