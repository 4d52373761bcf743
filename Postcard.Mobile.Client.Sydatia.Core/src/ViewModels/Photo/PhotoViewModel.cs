/*
 * Serializable models of the photo and video attached to a card; the video model has the same
 * identifiers and upload date but no transforms.
 */
using System;
using System.Runtime.Serialization;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Photo;

[DataContract]
public class PhotoViewModel : BaseRxViewModel
{
    [DataMember] public int Id { get; set; }
    [DataMember] public string FileName { get; set; }
    /// <summary>
    /// Null when no server id or upload date is known.
    /// </summary>
    [DataMember] public Int32? ServerId { get; set; }
    [DataMember] public Int64? UpdloadedDate { get; set; }
    [DataMember] public string Transforms { get; set; }
}

[DataContract]
public class VideoViewModel : BaseRxViewModel
{
    [DataMember] public int Id { get; set; }
    [DataMember] public string FileName { get; set; }
    [DataMember] public Int32? ServerId { get; set; }
    [DataMember] public Int64? UpdloadedDate { get; set; }
}
