/*
 * Provides the upload progress texts: a title, a progress label, a cancel label with its
 * confirmation text, and three status messages. Yes and No are taken from the general mp keys.
 */
namespace Postcard.Mobile.Client.Core.LocalizedModel.Upload
{
    public class UploadLocalizedModel
    {
        public string Title => L.upload_title;

        public string Uploading => L.upload_uploading_label;

        public string Cancel => L.upload_cancel_label;

        public string CancelConfirm => L.upload_cancel_confirm;

        public string SendingMessage => L.upload_message_sending;

        public string PatienceMessage => L.upload_message_patience;

        public string FinalizeMessage => L.upload_message_finalize;

        public string Yes => L.mp_yes;

        public string No => L.mp_no;
    }
}
