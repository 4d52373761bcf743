/*
 * Shared card fields: three dates stored as long numbers, optional photo and video ids, message
 * text and font settings. CreateCardBindingModel extends them with recipients and a hit record.
 */
namespace Postcard.Mobile.Api.BindingModels
{
    public class CardBaseBindingModel
    {
        public long CreationDate { get; set; }
        public long UploadedDate { get; set; }
        public long OrderedDate { get; set; }
        public int? PhotoId { get; set; }
        public int? VideoId { get; set; }
        public string Message { get; set; }
        public FontSettingsBindingModel FontSettings { get; set; }
    }
}
