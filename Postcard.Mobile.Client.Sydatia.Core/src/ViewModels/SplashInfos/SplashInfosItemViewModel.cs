/*
 * One page of the splash tutorial: a resource key for its text, an image and a step number, marked
 * for data contract serialization.
 */
using System.Runtime.Serialization;
using ReactiveUI.Fody.Helpers;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.SplashInfos;

[DataContract]
public class SplashInfosItemViewModel : BaseRxViewModel
{
    string? _image;
    
    [DataMember]
    public string? TextLineOneId { get; set; }
    [IgnoreDataMember]
    public string TextLineOne => L.ResourceManager.GetString(TextLineOneId!) ?? string.Empty;
    [DataMember]
    public string? Image
    {
        get => _image;
        set { _image = value; }
    }
    [Reactive]
    [DataMember]
    public int Step { get; set; }
    
    public SplashInfosItemViewModel()
    {}
}
