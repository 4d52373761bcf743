/*
 * The serialized video counterpart of the photo record: same id, file name, server id and
 * upload-date members, without transforms.
 */
using System.Runtime.Serialization;

namespace Postcard.Mobile.Client.Core.ViewModels.Photo
{
    [DataContract]
    public class VideoViewModel : BaseRxViewModel
    {
        [DataMember] public int Id { get; set; }
        [DataMember] public string FileName { get; set; }
        [DataMember] public int? ServerId { get; set; }
        [DataMember] public long? UpdloadedDate { get; set; }
    }
    
}
