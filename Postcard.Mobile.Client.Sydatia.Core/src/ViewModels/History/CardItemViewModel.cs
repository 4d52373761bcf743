/*
 * Serializable history entry for one card that builds recipient and date labels from its stored
 * data using the history localized texts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Runtime.Serialization;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.History;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Card;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Photo;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.History;

[DataContract]
public class CardItemViewModel : BaseRxViewModelLocalized<HistoryLocalizedModel>
{
    [DataMember] public int Id { get; set; }
    [DataMember] public Int32? OrderId { get; set; }

    [DataMember] public Int64? UploadedDate { get; set; }
    [DataMember] public Int64? OrderedDate { get; set; }
    [DataMember] public Int64 CreationDate { get; set; }
    [DataMember] public string Message { get; set; }
    [DataMember] public ICollection<CardAddressViewModel> CardAddresses { get; set; }
    [DataMember] public PhotoViewModel Photo { get; set; }
    [DataMember] public VideoViewModel Video { get; set; }
    
    [IgnoreDataMember]
    public string RecipientName
    {
        // Requires CardAddresses to be set. No address gives the no-recipient text, and one gives
        // the recipient's first and last names joined by a space. Three addresses give the
        // Recipients format filled with 3.
        get {
            var count = CardAddresses.Count;
            
            if (count == 0)
                return LocalizedModel.NoRecipient;
            
            if (count == 1)
            {
                var cardAdress = CardAddresses.First();
                return cardAdress.Recipient.FirstName + " " + cardAdress.Recipient.LastName;
            }
            
            return string.Format(LocalizedModel.Recipients, count);
        }
    }

    /// <summary>
    /// CreationDate is read as DateTime ticks.
    /// </summary>
    [IgnoreDataMember]
    public string CreateDateString => 
        string.Format(LocalizedModel.CreatedOn, new DateTime(CreationDate));

    /// <summary>
    /// Falls back to the creation date when the card has no order date.
    /// </summary>
    [IgnoreDataMember]
    public string OrderedDateString => 
        string.Format(LocalizedModel.OrderedOn, new DateTime(OrderedDate ?? CreationDate));

    /// <summary>
    /// Serialized and also raises change notifications.
    /// </summary>
    [Reactive]
    [DataMember]
    public bool Selected { get; set; }

    /// <summary>
    /// A public field rather than a property, excluded from serialization; its action does nothing,
    /// so only observers of its executions react to clicks.
    /// </summary>
    [IgnoreDataMember] 
    public ReactiveCommand<int, Unit> Click = ReactiveCommand.Create((int item) => { });
}
